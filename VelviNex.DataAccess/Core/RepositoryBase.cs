using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace VelviNex.DataAccess.Core
{
    /// <summary>
    /// Generic Entity Framework repository over the shared context from the factory. Changes are
    /// only tracked here; the unit of work saves them.
    /// </summary>
    public abstract class RepositoryBase<T> : Disposable, IRepository<T> where T : class
    {
        private readonly IDatabaseFactory _databaseFactory;
        private DbContext _dataContext;

        protected RepositoryBase(IDatabaseFactory databaseFactory)
        {
            _databaseFactory = databaseFactory;
        }

        protected DbContext DataContext
        {
            // Resolved on first use, like UnitOfWork, so both share the factory's context.
            get { return _dataContext ?? (_dataContext = _databaseFactory.Get()); }
        }

        private DbSet<T> DbSet
        {
            get { return DataContext.Set<T>(); }
        }

        private ObjectContext ObjectContext
        {
            get { return ((IObjectContextAdapter)DataContext).ObjectContext; }
        }

        /// <summary>
        /// Returns the same instance; its key is filled in when the unit of work commits.
        /// </summary>
        public T Add(T entity)
        {
            return DbSet.Add(entity);
        }

        public void AddRange(IEnumerable<T> entities)
        {
            DbSet.AddRange(entities);
        }

        /// <summary>
        /// Attaches a detached entity as modified. When another instance with the same key is
        /// already tracked, that one takes the given values instead.
        /// </summary>
        public void Update(T entity)
        {
            var entitySet = ObjectContext.CreateObjectSet<T>().EntitySet;
            var key = ObjectContext.CreateEntityKey(entitySet.EntityContainer.Name + "." + entitySet.Name, entity);
            ObjectStateEntry tracked;
            if (ObjectContext.ObjectStateManager.TryGetObjectStateEntry(key, out tracked) && tracked.Entity != entity)
            {
                DataContext.Entry((T)tracked.Entity).CurrentValues.SetValues(entity);
                return;
            }
            DataContext.Entry(entity).State = EntityState.Modified;
        }

        public void Delete(T entity)
        {
            DbSet.Remove(entity);
        }

        public void Delete(Expression<Func<T, bool>> where)
        {
            DbSet.RemoveRange(DbSet.Where(where).ToList());
        }

        public void Delete(long id)
        {
            DbSet.Remove(GetById(id));
        }

        /// <summary>
        /// Null when there is no such entity.
        /// </summary>
        public T GetById(long id)
        {
            return DbSet.Find(ToKey(id));
        }

        public T GetById(string id)
        {
            return DbSet.Find(ToKey(id));
        }

        /// <summary>
        /// The first match, or null when none.
        /// </summary>
        public T Get(Expression<Func<T, bool>> where)
        {
            return DbSet.FirstOrDefault(where);
        }

        public IEnumerable<T> GetAll()
        {
            return DbSet.ToList();
        }

        public IEnumerable<T> GetMany(Expression<Func<T, bool>> where)
        {
            return DbSet.Where(where).ToList();
        }

        /// <summary>
        /// Converts an id to the CLR type of the entity's key (all keys are int), since Find only
        /// matches a key value of the exact type.
        /// </summary>
        private object ToKey(object id)
        {
            var keyName = ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers[0].Name;
            return Convert.ChangeType(id, typeof(T).GetProperty(keyName).PropertyType, CultureInfo.InvariantCulture);
        }
    }
}

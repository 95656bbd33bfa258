/*
 * Generic repository contract covering add, update and delete by entity, predicate or id. It also
 * offers lookups by numeric or string id, a single match, all rows, or every row matching a
 * predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VelviNex.DataAccess.Core
{
    /// <summary>
    /// Defines the contract interface for the generic repository.
    /// </summary>
    public interface IRepository<T> : IDisposable where T:class
    {
        T Add(T entity);
        void AddRange(IEnumerable<T> entities);
        void Update(T entity);
        void Delete(T entity);
        void Delete(Expression<Func<T, bool>> where);
        void Delete(long id);
        T GetById(long id);
        /// <summary>
        /// String overload for entities whose key is text rather than numeric.
        /// </summary>
        T GetById(string id);
        T Get(Expression<Func<T, bool>> where);
        IEnumerable<T> GetAll();
        IEnumerable<T> GetMany(Expression<Func<T, bool>> where);
    }
}

/*
 * Contract for a disposable source of the DbContext that repositories and the unit of work use.
 */
using System;
using System.Data.Entity;

namespace VelviNex.DataAccess.Core
{
    public interface IDatabaseFactory : IDisposable
    {
        DbContext Get();
    }
}

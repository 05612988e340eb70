/*
 * A minimal Entity Framework 6 context surface for signature data: generic DbSet access,
 * per-entity Entry tracking and SaveChanges, disposed by its owner.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Transactions;

namespace Galnoras.Data.MsSql.Entity6.Signature.DataContext
{
    public interface ISignatureDb : IDisposable
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        int SaveChanges();
    }
}

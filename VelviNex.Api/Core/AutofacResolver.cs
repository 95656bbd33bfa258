/*
 * Adapts an Autofac lifetime scope to Web API's resolver; the root wraps the container and each
 * BeginScope wraps a child scope, so disposing it releases what the request resolved.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;
using Autofac;

namespace VelviNex.Api.Core
{
    /// <summary>
    /// Resolves controllers and what they need from Autofac, with one lifetime scope per request.
    /// </summary>
    public class AutofacResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _scope;

        public AutofacResolver(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public object GetService(Type serviceType)
        {
            // ResolveOptional returns null for unregistered types, which lets Web API fall back to
            // its own defaults.
            return _scope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return (IEnumerable<object>)_scope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
        }

        public IDependencyScope BeginScope()
        {
            return new AutofacResolver(_scope.BeginLifetimeScope());
        }

        public void Dispose()
        {
            _scope.Dispose();
        }
    }
}

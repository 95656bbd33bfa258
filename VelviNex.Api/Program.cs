/*
 * Hosts the REST API in a console process: Main reads the listen URL and the sign-in passwords
 * from app settings. Start wires data access, services and controllers into an Autofac container
 * and configures Web API with attribute routes, JSON output and a sign-in handler. It then serves
 * that configuration through a ListenerHost until the returned handle is disposed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Autofac;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.Api.Core;
using VelviNex.Business.Services;
using VelviNex.DataAccess.Core;
using VelviNex.Facotry.Services;
using VelviNex.Stubs.SignIn;

namespace VelviNex.Api
{
    /// <summary>
    /// The VelviNex REST API host: Web API controllers served on an HttpListener.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Keys with this prefix hold passwords, and the text after the prefix becomes the
        /// dictionary key, so "signIn:user1" maps to user1.
        /// </summary>
        private const string SignInKeyPrefix = "signIn:";

        public static void Main()
        {
            var url = ConfigurationManager.AppSettings["ListenUrl"] ?? "http://127.0.0.1:5080/";
            // App-setting keys are unique, so the stripped keys cannot collide, and if no key
            // matches, the dictionary is empty.
            var passwords = ConfigurationManager.AppSettings.AllKeys
                .Where(k => k.StartsWith(SignInKeyPrefix))
                .ToDictionary(k => k.Substring(SignInKeyPrefix.Length), k => ConfigurationManager.AppSettings[k]);

            using (Start(url, passwords, null))
            {
                Console.WriteLine("VelviNex API listening on " + url);
                // Keeps the process alive while the listener serves; the using block only exits
                // through an exception.
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Serves the API at the URL until the result is disposed. Overrides may replace any
        /// registration, such as the repositories.
        /// </summary>
        public static IDisposable Start(string url, IDictionary<string, string> passwords, Action<ContainerBuilder> overrides)
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<DatabaseFactory>().As<IDatabaseFactory>().InstancePerLifetimeScope();
            builder.RegisterType<UnitOfWork>().As<IUnitOfWork>().InstancePerLifetimeScope();
            builder.RegisterType<ImportUnitOfWork>().As<IImportUnitOfWork>().InstancePerLifetimeScope();
            // Repository classes are chosen by name only: both suffixes are matched as spelled,
            // and no other data-access types are registered by this call.
            builder.RegisterAssemblyTypes(typeof(DatabaseFactory).Assembly)
                .Where(t => t.Name.EndsWith("Repository") || t.Name.EndsWith("Repositry"))
                .AsImplementedInterfaces().InstancePerLifetimeScope();
            builder.RegisterAssemblyTypes(typeof(AccountService).Assembly, typeof(JobFactoryService).Assembly)
                .AsImplementedInterfaces().InstancePerLifetimeScope();
            builder.RegisterAssemblyTypes(typeof(Program).Assembly)
                .Where(t => typeof(ApiController).IsAssignableFrom(t)).InstancePerLifetimeScope();
            // Runs after all default registrations because Autofac resolves the last registration
            // of a service, which is how an override replaces a repository.
            overrides?.Invoke(builder);

            var config = new HttpConfiguration();
            config.Services.Replace(typeof(IAssembliesResolver), new ControllerAssemblies());
            config.MapHttpAttributeRoutes();
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            config.MessageHandlers.Add(new SignInHandler(passwords));
            // Build has to come after the overrides, since registrations made on the builder later
            // do not reach this container.
            config.DependencyResolver = new AutofacResolver(builder.Build());

            return new ListenerHost(url, new HttpServer(config));
        }

        /// <summary>
        /// Controllers are looked for in this assembly only, not in every assembly the process
        /// has loaded.
        /// </summary>
        private class ControllerAssemblies : IAssembliesResolver
        {
            public ICollection<Assembly> GetAssemblies()
            {
                return new[] { typeof(Program).Assembly };
            }
        }
    }
}

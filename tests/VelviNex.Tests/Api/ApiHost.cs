using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Autofac;
using Moq;
using Velvinex.DataAccess.Imports.Core;
using VelviNex.Client.Contracts;
using VelviNex.Client.Proxy.Core;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.Common.Contracts;
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelviNex.Tests.Api
{
    /// <summary>
    /// The API host on a free loopback port, with a Moq double for every repository and unit of
    /// work, signed in as account 3 through the client's proxies, which point at it.
    /// </summary>
    public sealed class ApiHost : IDisposable
    {
        public const string UserName = "studio";
        public const string Password = "secret";

        private readonly Dictionary<Type, Mock> _mocks;
        private readonly IDisposable _host;
        private readonly IContainer _client;

        public ApiHost()
        {
            _mocks = typeof(IDatabaseFactory).Assembly.GetTypes()
                .Where(t => t.IsInterface && (t.Name.EndsWith("Repository") || t.Name.EndsWith("Repositry") || t.Name.EndsWith("UnitOfWork")))
                .ToDictionary(t => t, t => (Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(t)));
            var url = "http://127.0.0.1:" + FreePort() + "/";
            Mock<IAccountRepository>().Setup(r => r.GetByUserName(UserName)).Returns(new Account { AccountId = 3, UserName = UserName, AccountNumber = "A-100" });
            _host = VelviNex.Api.Program.Start(url, new Dictionary<string, string> { { UserName, Password } }, builder =>
            {
                foreach (var mock in _mocks)
                    builder.RegisterInstance(mock.Value.Object).As(mock.Key);
            });

            Configurator.Instance["apiBaseUrl"] = url;
            Configurator.Instance["apiClientId"] = "velvinex";
            var clientBuilder = new ContainerBuilder();
            clientBuilder.RegisterAssemblyTypes(typeof(BaseProxy).Assembly).AsImplementedInterfaces();
            clientBuilder.RegisterInstance(Moq.Mock.Of<ILogger>());
            _client = clientBuilder.Build();
            Assert.True(Proxy<IAuthenticationProxyContract>().Login(UserName, Password));
        }

        public string Url => Configurator.Instance["apiBaseUrl"];

        /// <summary>
        /// The double that stands in for a repository or unit of work.
        /// </summary>
        public Mock<T> Mock<T>() where T : class
        {
            return (Mock<T>)_mocks[typeof(T)];
        }

        /// <summary>
        /// A proxy as the client resolves it.
        /// </summary>
        public T Proxy<T>()
        {
            return _client.Resolve<T>();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _host.Dispose();
            _client.Dispose();
        }
    }
}

/*
 * Starts the WPF application. OnStartup first hooks a handler for exceptions that escape the UI
 * dispatcher, then fills in missing configuration defaults and saves them, then builds the Autofac
 * container. The rest of the client reaches that container through the static Container property
 * or Resolve. Proxies, view models, readers, writers and factory services are all registered
 * there, so a type not listed cannot be resolved. On an unhandled UI exception, the handler shows
 * it in two message boxes, logs it through the registered ILogger or falls back to a text file,
 * and marks it handled so the app keeps running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Autofac;
using VelviNex.Business.Contracts;
using VelviNex.Business.Services;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Client.JobOrder;
using VelviNex.Client.Preorder;
using VelviNex.Client.Program;
using VelviNex.Client.Proxy;
using VelviNex.Client.Proxy.Core;
using VelviNex.Client.School;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.Common.Contracts;
using VelviNex.Core.Common.Logging;
using VelviNex.Core.FileReader;
using VelviNex.Core.FileWriter;
using VelviNex.Factory.Contracts;
using VelviNex.Facotry.Services;

namespace VelviNex.Client
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Assigned only at the end of OnStartup; until then it is null, so Resolve or any earlier
        /// use of the container throws a NullReferenceException.
        /// </summary>
        public static IContainer Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Hooked before the container exists, so the handler may run while Container is still
            // null; the fallback in LogFullError covers that case.
            Dispatcher.UnhandledException += OnDispatcherUnhandledException;

            // Runs before any registration, so the configuration defaults are already saved before
            // anything built from the container reads them.
            Configure();

            var builder = new ContainerBuilder();

            // Autofac matches WithParameter values to constructor parameters by name, so renaming
            // "type" or "useXmlConfiguration" in the logger's constructor would leave those
            // arguments unsupplied and resolving ILogger would fail.
            builder.RegisterType<Log4NetLogger>()
                .As<ILogger>()
                .WithParameter("type", Type.GetType("VelviNex.Client.App"))
                .WithParameter("useXmlConfiguration", true);

            // None of these registrations sets a lifetime, so Autofac's default applies: each
            // resolve or injection gets a new instance rather than a shared one.
            builder.RegisterType<RestClientFactory>().As<IClientFactory>();
            builder.RegisterType<AnnonymousRequestRactory>().As<IAnonymousRequestFactory>();
            builder.RegisterType<RestRequestFactory>().As<IRequestFactory>();
            builder.RegisterType<ResponseDeserializer>().As<IResponseDeserializer>();
            builder.RegisterType<TokenFactory>().As<ITokenFactory>();
            builder.RegisterType<TokenValidator>().As<ITokenValidator>();

            builder.RegisterType<AuthenticationProxy>().As<IAuthenticationProxyContract>();
            builder.RegisterType<SchoolProxy>().As<ISchoolProxyContract>();

            // View models and helpers registered without As are exposed only under their own
            // concrete type, so callers must resolve them by that type, not by an interface.
            builder.RegisterType<AddEditSchoolViewModel>();
            builder.RegisterType<ProgramViewModel>();
            builder.RegisterType<ProgramProxy>().As<IProgramProxyContract>();
            builder.RegisterType<SubjectDataProxy>().As<ISubjectDataProxyContract>();
            builder.RegisterType<SchoolDatabaseProxy>().As<ISchoolDatabaseProxyContract>();
            builder.RegisterType<SubjectData.SubjectDataViewModel>();

            builder.RegisterType<DelimitedTextReader>().As<ITextFileReader>();
            builder.RegisterType<TextReaderConverter>().As<ITextReaderConverter>();

            builder.RegisterType<Job.JobViewModel>();
            builder.RegisterType<JobProxy>().As<IJobProxyContract>();
            builder.RegisterType<JobTypeProxy>().As<IJobTypeProxyContract>();
            builder.RegisterType<JobOrder.JobDetailsViewModel>();

            builder.RegisterType<Job.LoadJobView>();
            builder.RegisterType<Job.LoadJobViewModel>();
            builder.RegisterType<JobsFieldProxy>().As<IJobsFieldProxyContract>();
            builder.RegisterType<FieldProxy>().As<IFieldProxyContract>();
            builder.RegisterType<OrderProxy>().As<IOrderProxyContract>();
            builder.RegisterType<FolderProxy>().As<IFolderProxyContract>();

            builder.RegisterType<SubjectData.FindEnteredViewModel>();

            builder.RegisterType<MessageBoxService>().As<IMessageBoxService>();
            builder.RegisterType<InsertData>();
            builder.RegisterType<SchoolFieldProxy>().As<ISchoolFieldProxyContract>();
            builder.RegisterType<DataTableWriter>().As<IDataTableWriter>();

            builder.RegisterType<OrderServiceProxy>().As<IOrderServiceProxyContract>();
            builder.RegisterType<ServiceProxy>().As<IServiceProxyContract>();
            builder.RegisterType<SendJobProxy>().As<ISendJobProxyContract>();
            builder.RegisterType<Dp2AccountProxy>().As<IDp2AccountProxyContract>();
            builder.RegisterType<JobDetailProxy>().As<IJobDetailsContract>();
            builder.RegisterType<SubjectDataValidationEngine>().As<ISubjectDataValidationEngine>();

            builder.RegisterType<PreorderViewmodel>();
            builder.RegisterType<PreOrderProxy>().As<IPreOrderProxyContract>();
            builder.RegisterType<ImageConnPriceSheetProxy>().As<IImageConnPriceSheetProxyContract>();
            builder.RegisterType<PreOrderDataProxy>().As<IPreOrderDataProxyContract>();
            builder.RegisterType<OrderPreOrderProxy>().As<IOrderPreOrderProxyContract>();
            builder.RegisterType<OrderSubjectDataProxy>().As<IOrderSubjectDataContract>();
            builder.RegisterType<OrderImageProxy>().As<IOrderImageProxyContract>();

            builder.RegisterType<JobOrderViewModel>();
            builder.RegisterType<JobOrderProxy>().As<IJobOrderProxy>();
            builder.RegisterType<SubjectSearchProxy>().As<ISubjectSearchContract>();
            builder.RegisterType<RetainFieldsReader>().As<IRetainFieldsReader>();
            builder.RegisterType<RetainFieldsWriter>().As<IRetainFieldsWriter>();

            builder.RegisterType<BarCodeImportProxy>().As<IBarCodeImportProxyContract>();
            builder.RegisterType<BarCodeImportHelper>();
            builder.RegisterType<PreOrderImportHelper>();

            builder.RegisterType<JobOpenProxy>().As<IJobOpenProxy>();
            builder.RegisterType<PreOrderSportFieldProxy>().As<IPreOrderSportFieldContract>();
            builder.RegisterType<PreOrderSportsJobProxy>().As<IPreOrderSportsJobContract>();
            builder.RegisterType<JobImportProxy>().As<IJobImportProxyContract>();
            builder.RegisterType<YouthSportsPreorderViewModel>();

            builder.RegisterType<JobFactoryService>().As<IJobFactoryService>();
            builder.RegisterType<ImportOrderFacotryService>().As<IImportOrderFactoryService>();
            // Build fixes the set of registrations; a type added to the builder after this line
            // would not be reachable through Container.
            Container = builder.Build();
        }

        /// <summary>
        /// A default is written only for a key that reads back as null, so any value already stored
        /// is kept; Save then persists the merged set.
        /// </summary>
        private static void Configure()
        {
            if (Configurator.Instance["userName"] == null)
                Configurator.Instance["userName"] = "";
            if (Configurator.Instance["apiClientId"] == null)
                Configurator.Instance["apiClientId"] = "velvinex";
            if (Configurator.Instance["apiBaseUrl"] == null)
                Configurator.Instance["apiBaseUrl"] = "http://api.service.example/";
            if (Configurator.Instance["dp2ApiBaseUrl"] == null)
                Configurator.Instance["dp2ApiBaseUrl"] = "http://www.photolab.example";
            if (Configurator.Instance["accessToken"] == null)
                Configurator.Instance["accessToken"] = "";
            if (Configurator.Instance["OnlineFormsUrl"] == null)
                Configurator.Instance["OnlineFormsUrl"] = "http://www.photolab-orders.example/Order/OrderOptions.aspx";

            Configurator.Instance.Save();
        }

        /// <summary>
        /// Static shortcut to the container; Autofac throws if TService was not registered in
        /// OnStartup.
        /// </summary>
        public static TService Resolve<TService>()
        {
            return Container.Resolve<TService>();
        }

        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Both message boxes are modal, so the error is logged only after the user closes
            // them.
            ShowErrorMessage(e.Exception);
            LogFullError(e.Exception);
            
            // Marking the exception handled stops WPF from shutting the application down, so the
            // user can keep working after the error.
            e.Handled = true;
        }

        private string GetErrorMessage(Exception e)
        {
            // Only the top-level Message appears here; inner exceptions and the full detail reach
            // only the log.
            return "The application has encounter the following error: \n\n " + e.Message;
        }

        private void ShowErrorMessage(Exception ex)
        {
            MessageBox.Show(GetErrorMessage(ex), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // The stack trace gets its own second box, shown after the first is dismissed.
            MessageBox.Show("Stack trace: \n\n" + ex.StackTrace, "error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void LogFullError(Exception ex)
        {
            // This try covers three failures: Container is still null, ILogger cannot be resolved,
            // or the logger itself throws. In each case the catch appends the entry to a text file
            // in the application's base directory instead.
            try
            {
                Container.Resolve<ILogger>().Error(ex);
            }
            catch (Exception)
            {
                // Each fallback entry is a timestamp, a tab, and ex.ToString(), which includes the
                // stack trace and inner exceptions, ended by a line break.
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "\\DataMatchlog.txt",
                    string.Format("{0} \t {1}{2}", DateTime.Now.ToString("u"), ex, Environment.NewLine));
            }
        }
    }
}

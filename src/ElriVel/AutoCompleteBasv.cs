/*
 * Sends security lookups to the autocomplete service and relays its answers and failures through
 * two events. The constructor starts from built-in service name, version and route, lets app
 * settings override them, and only then builds the connector, because the service information is
 * fixed when it is created. SendNewQuery asks for up to ten matches and returns an id that
 * CancelQuery can withdraw. The connector's response and error callbacks raise the results and
 * error events whenever someone subscribes.
 */
using System;
using System.Configuration;
using Bloomberg.OfficeTools.DataModel;
using Bloomberg.OfficeTools.DataModel.autocsvc;
using Bloomberg.OfficeTools.DataModel.Basv;
using Bloomberg.Util;

namespace ElriVel
{
    public partial class AutoCompleteBasv : IDisposable, IAutoCompleteQuery
    {
        private readonly BasvProxyConnector<Request, Response> _autosvcConnector;

        private string _autocsvcServiceName;
        private byte _autocsvcMajorVersion;
        private byte _autocsvcMinorVersion;
        private BASRouterType _basRoute;
        /// <summary>
        /// Default query context, kept unless the constructor receives a non-null context; even an
        /// empty string replaces it.
        /// </summary>
        private readonly string _context = "OFFICEAPPS_SECURITY02+08+10+11";

        public event AutoCompleteResultsEvent AutoCompleteResultsEventHandler = null;
        public event AutoCompleteErrorEvent AutoCompleteErrorEventHandler = null;

        public AutoCompleteBasv() : this(null)
        {
            
        }

        public AutoCompleteBasv(string context)
        {
            if (context != null)
            {
                _context = context;
            }
            _autocsvcServiceName = "autocsvc";
            _autocsvcMajorVersion = 1;
            _autocsvcMinorVersion = 33;
            _basRoute = BASRouterType.BasvMapi;
            
            // Must come before the connector is built, since the service information below takes
            // these values only once.
            ReadConfigurationFile();

            IServiceInformation serviceInformation = new ServiceInformation(_basRoute, _autocsvcServiceName, _autocsvcMajorVersion, _autocsvcMinorVersion);
            _autosvcConnector = new BasvProxyConnector<Request, Response>(serviceInformation);

            // Both callbacks lead to this object's own events, so subscribers never deal with the
            // connector directly.
            _autosvcConnector.OnCallbackError += autocsvc_OnCallbackError;
            _autosvcConnector.OnResponse += autocsvc_OnResponse;
        }

        public UniqueId SendNewQuery(string security)
        {
            var request = new Request();
            var query = new query();
            query.query1 = security;
            query.uuid = 0;
            query.context = _context;
            // Caps the service's answer at ten suggestions for each query.
            query.maxresults = 10;
            query.langOverride = BuildInfoResources.LanguageId;
            query.langOverrideSpecified = true;
            request.Item = query;
            request.ItemElementName = AutoSvcItemChoiceType.query;
            // The returned id is the handle CancelQuery needs to withdraw this request.
            return _autosvcConnector.SendRequestAsync(request, 10000);
        }

        public void CancelQuery(UniqueId uniqueId)
        {
            _autosvcConnector.CancelRequest(uniqueId);
        }

        private void autocsvc_OnCallbackError(object sender, Exception e)
        {
            // Only the exception's message reaches subscribers; its type and stack are dropped.
            SendError(e.Message);
        }

        /// <summary>
        /// Hands the suggestions to the results handler, raised only when a subscriber exists.
        /// </summary>
        private void autocsvc_OnResponse(object sender, Response response)
        {
            if (AutoCompleteResultsEventHandler != null)
                AutoCompleteResultsEventHandler(response.results);
        }

        private void SendError(string error)
        {

            if (AutoCompleteErrorEventHandler != null)
                AutoCompleteErrorEventHandler(error);
        }

        private void ReadConfigurationFile()
        {
            using (AppSettingsWrapper appSettingsWrapper = AppSettingsWrapper.Set(null))
            {
                // Each key is optional; a missing key leaves the default set in the constructor.
                string stringValue = ConfigurationManager.AppSettings["AUTOCSVC.ServiceName"];
                if (stringValue != null)
                    _autocsvcServiceName = stringValue;

                stringValue = ConfigurationManager.AppSettings["AUTOCSVC.ServiceMajorVersion"];
                // Convert.ToByte throws on non-numeric text or values above 255, and nothing here
                // catches it, so construction fails.
                if (stringValue != null)
                    _autocsvcMajorVersion = Convert.ToByte(stringValue);

                stringValue = ConfigurationManager.AppSettings["AUTOCSVC.ServiceMinorVersion"];
                if (stringValue != null)
                    _autocsvcMinorVersion = Convert.ToByte(stringValue);

                stringValue = ConfigurationManager.AppSettings["AUTOCSVC.BasRouter"];
                // Matching ignores case, and an unknown name makes Enum.Parse throw out of the
                // constructor.
                if (stringValue != null)
                    _basRoute = (BASRouterType)Enum.Parse(typeof(BASRouterType), stringValue, true);
            }
        }

        public void Dispose()
        {
            if (_autosvcConnector != null)
                _autosvcConnector.Dispose();

            GC.SuppressFinalize(this);
        }
    }
}

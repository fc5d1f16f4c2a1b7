// Stand-in for the BAS service connector and its service information: it hands each request to an
// in-process stand-in of the named service on a worker thread, instead of reaching the real service.
using System;
using System.Collections.Generic;
using System.Threading;
using Bloomberg.OfficeTools.DataModel.autocsvc;

namespace Bloomberg.OfficeTools.DataModel.Basv
{
    public enum BASRouterType
    {
        BasvMapi
    }

    public interface IServiceInformation
    {
        string Name { get; }

        byte MajorVersion { get; }
    }

    /// <summary>
    /// The stand-in has a single route and takes any minor version, so only the name and the major
    /// version are kept.
    /// </summary>
    public class ServiceInformation : IServiceInformation
    {
        private readonly string _name;
        private readonly byte _majorVersion;

        public ServiceInformation(BASRouterType router, string name, byte majorVersion, byte minorVersion)
        {
            _name = name;
            _majorVersion = majorVersion;
        }

        public string Name
        {
            get { return _name; }
        }

        public byte MajorVersion
        {
            get { return _majorVersion; }
        }
    }

    public class BasvProxyConnector<TRequest, TResponse> : IDisposable
    {
        // The service stand-ins, by name and major version.
        private static readonly Dictionary<string, Func<object, object>> _services = new Dictionary<string, Func<object, object>>
        {
            { "autocsvc/1", request => AutocsvcService.Answer((Request)request) }
        };

        private readonly IServiceInformation _serviceInformation;
        private readonly HashSet<UniqueId> _pending = new HashSet<UniqueId>();

        public event EventHandler<Exception> OnCallbackError;

        public event EventHandler<TResponse> OnResponse;

        public BasvProxyConnector(IServiceInformation serviceInformation)
        {
            _serviceInformation = serviceInformation;
        }

        /// <summary>
        /// Returns at once; the answer comes through OnResponse or OnCallbackError on a worker
        /// thread. The stand-in service answers at once, so the timeout never runs out.
        /// </summary>
        public UniqueId SendRequestAsync(TRequest request, int timeoutMs)
        {
            UniqueId uniqueId = new UniqueId();
            lock (_pending)
            {
                _pending.Add(uniqueId);
            }
            ThreadPool.QueueUserWorkItem(state => Answer(uniqueId, request));
            return uniqueId;
        }

        public void CancelRequest(UniqueId uniqueId)
        {
            lock (_pending)
            {
                _pending.Remove(uniqueId);
            }
        }

        public void Dispose()
        {
            lock (_pending)
            {
                _pending.Clear();
            }
        }

        private void Answer(UniqueId uniqueId, TRequest request)
        {
            object response = null;
            Exception error = null;
            Func<object, object> service;
            if (!_services.TryGetValue(_serviceInformation.Name + "/" + _serviceInformation.MajorVersion, out service))
            {
                error = new InvalidOperationException(string.Format("No service {0} of major version {1}", _serviceInformation.Name, _serviceInformation.MajorVersion));
            }
            else
            {
                try
                {
                    response = service(request);
                }
                catch (Exception e)
                {
                    error = e;
                }
            }

            lock (_pending)
            {
                // A cancelled request, or one of a disposed connector, gets no answer.
                if (!_pending.Remove(uniqueId))
                    return;
            }

            if (error != null)
            {
                EventHandler<Exception> onCallbackError = OnCallbackError;
                if (onCallbackError != null)
                    onCallbackError(this, error);
            }
            else
            {
                EventHandler<TResponse> onResponse = OnResponse;
                if (onResponse != null)
                    onResponse(this, (TResponse)response);
            }
        }
    }
}

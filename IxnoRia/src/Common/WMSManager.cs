/*
 * Loads a plugin DLL into its own AppDomain and reaches it only through a WMSLoader created inside
 * that domain. LoadPlugin releases any earlier domain, builds a new one rooted at the DLL's
 * folder, and asks the loader to load the given type. Execute, GetProperty, SetProperty and
 * GetLoadedType forward to that loader, so LoadPlugin must run first; before it, _loader is null.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;

namespace IxnoRia.Common
{
    public class WMSManager
    {
        private AppDomain _pluginDomain;
        private WMSLoader _loader;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public WMSManager()
        {
            InitializeLogging();
        }

        private void InitializeLogging()
        {
            var logger = (log4net.Repository.Hierarchy.Logger)log.Logger;
            // With the level at Error, the Debug calls in this class are filtered out.
            logger.Level = log4net.Core.Level.Error;
        }

        public (bool success, string message) LoadPlugin(string dllPath, string typeName)
        {
            try
            {
                // Releases any earlier plugin domain so this instance holds at most one.
                Unload();

                AppDomainSetup setup = new AppDomainSetup
                {
                    ApplicationBase = Path.GetDirectoryName(dllPath),
                };

                _pluginDomain = AppDomain.CreateDomain("PluginDomain", null, setup);

                // The loader is created inside the plugin domain, so calls on _loader cross into
                // it.
                _loader = (WMSLoader)_pluginDomain.CreateInstanceAndUnwrap(
                    typeof(WMSLoader).Assembly.FullName,
                    typeof(WMSLoader).FullName
                );

                var result = _loader.Load(dllPath, typeName);
                bool success = result.success;
                string message = result.message;

                if (!success)
                {
                    // Sends a failed load into the catch below, which returns false with the same
                    // message.
                    throw new Exception(message); // 실패 시 예외 던지기
                }

                return (success, message);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
                return (false, ex.Message); // 호출자에게 실패 반환
            }
        }

        public (bool success, string message) Execute(string methodName, params object[] args)
        {
            return _loader.Execute(methodName, args);
        }

        public object GetProperty(string propertyName)
        {
            return _loader.GetProperty(propertyName);
        }

        public void SetProperty(string propertyName, object value)
        {
            _loader.SetProperty(propertyName, value);
        }

        public Type GetLoadedType(string typeName)
        {
            return _loader.GetLoadedType(typeName);
        }

        public void Unload()
        {
            if (_loader != null)
            {
                log.Debug("WMS DLL 클린업");
                try
                {
                    // Errors here are ignored so the domain is still unloaded and both fields are
                    // cleared.
                    _loader.Cleanup();
                }
                catch { }

                _loader = null;
            }

            if (_pluginDomain != null)
            {
                log.Debug("WMS DLL 언로드");
                try
                {
                    AppDomain.Unload(_pluginDomain);
                }
                catch { }

                _pluginDomain = null;

                // 강제 GC 수집
                GC.Collect();
                // Waiting for finalizers between two collections lets the second pass reclaim
                // objects that finalizers released.
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }
    }
}

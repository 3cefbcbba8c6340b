// Plain stand-in for the host's plug-in API: the host, COM and Inventor run on Windows only.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Finkit.ManicTime.Shared.Plugins
{
    public class PluginAttribute : Attribute
    {
    }

    public interface IServiceRegistry
    {
        void RegisterInstance<T>(T instance);
    }

    public class ServiceRegistry : IServiceRegistry
    {
        public List<object> Instances { get; } = new List<object>();

        public void RegisterInstance<T>(T instance)
        {
            Instances.Add(instance);
        }
    }
}

namespace Finkit.ManicTime.Common.Win32.COM
{
    public static class COMHelper
    {
        public static object GetObject(string progId)
        {
            // MK_E_UNAVAILABLE: Windows' answer when no such program is running, as here.
            throw new COMException(progId + " is not running", unchecked((int)0x800401E3));
        }
    }

    public static class ReflectionDynamicWrapperExtension
    {
        public static dynamic AsReflectionDynamic(this object obj)
        {
            return obj;
        }
    }
}

namespace ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking
{
    public enum DocumentCacheOption
    {
        CacheOnCloseAndCaptureTime
    }

    public class DocumentRetreiverAttribute : Attribute
    {
        public DocumentCacheOption DocumentCacheOption { get; set; }
    }

    public class ApplicationInfo
    {
        public string BaseFileName { get; set; }
        public string WindowTitle { get; set; }
    }

    public class DocumentInfo
    {
        public string FriendlyName { get; set; }
        public string FullName { get; set; }
        public string DocumentType { get; set; }
    }

    public interface IDocumentRetreiver
    {
        DocumentInfo GetDocument(ApplicationInfo application);
    }
}

namespace ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking
{
    using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;

    public abstract class DocumentRetreiverBase : IDocumentRetreiver
    {
        public DocumentInfo GetDocument(ApplicationInfo application)
        {
            return CheckForProcess(application) ? GetDocumentInfo(application) : null;
        }

        protected abstract bool CheckForProcess(ApplicationInfo application);

        protected abstract DocumentInfo GetDocumentInfo(ApplicationInfo application);
    }
}

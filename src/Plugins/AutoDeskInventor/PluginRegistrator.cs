/*
 * Registers one InventorRetriever instance as the IDocumentRetreiver service with the given
 * registry when this plugin class is constructed.
 */
using Finkit.ManicTime.Common.Win32.COM;
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;


namespace Plugins.AutoDeskInventor
{
    [Plugin]
    public class PluginRegistrator
    {
        public PluginRegistrator(IServiceRegistry serviceRegistry)
        {
            serviceRegistry.RegisterInstance<IDocumentRetreiver>(new InventorRetriever());
        }
    }
}

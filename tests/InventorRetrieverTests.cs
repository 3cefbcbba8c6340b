/*
 * Registers the plug-in with the stub registry and checks the one retriever it adds: a process
 * other than Inventor gives null without error, while INVENTOR.EXE throws COMException because no
 * Inventor is running.
 */
using System.Runtime.InteropServices;
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Plugins.AutoDeskInventor;
using Xunit;

public class InventorRetrieverTests
{
    [Fact]
    public void AsksInventorForInventorWindowsOnly()
    {
        ServiceRegistry registry = new ServiceRegistry();
        new PluginRegistrator(registry);
        // Assert.Single fails the test unless the constructor registered exactly one instance.
        IDocumentRetreiver retriever = (IDocumentRetreiver)Assert.Single(registry.Instances);
        Assert.Null(retriever.GetDocument(new ApplicationInfo { BaseFileName = "notepad.exe" }));
        Assert.Throws<COMException>(() => retriever.GetDocument(new ApplicationInfo { BaseFileName = "INVENTOR.EXE" }));
    }
}

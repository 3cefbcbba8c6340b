#:project ../src/Plugins.AutoDeskInventor.csproj
// Does the host's part with the stand-in registry and prints a window's document.
// Run from the repository root: dotnet run example/Host.cs -- <process file> <window title>
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Plugins.AutoDeskInventor;

ServiceRegistry registry = new ServiceRegistry();
new PluginRegistrator(registry);
IDocumentRetreiver retriever = (IDocumentRetreiver)registry.Instances[0];
DocumentInfo doc = retriever.GetDocument(new ApplicationInfo { BaseFileName = args[0], WindowTitle = args[1] });
Console.WriteLine(doc == null ? "No document" : doc.DocumentType + " " + doc.FullName);

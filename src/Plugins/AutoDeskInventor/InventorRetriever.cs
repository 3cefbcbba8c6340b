/*
 * Reports which file is open in Inventor for a tracked application window, reading it over COM.
 * For the Inventor.exe process, GetDocumentInfo asks ReadActiveDocument for the active document's
 * full path and stores the result under the window title. If the COM call fails with the
 * retry-later error, it returns the stored result for that title instead. ReadActiveDocument
 * builds a DocumentInfo from the path, with the file name, the full path and the type "File". It
 * returns null when the path is null or empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Finkit.ManicTime.Common.Win32.COM;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking;


namespace Plugins.AutoDeskInventor
{
    [DocumentRetreiver(DocumentCacheOption = DocumentCacheOption.CacheOnCloseAndCaptureTime)]
    public class InventorRetriever : DocumentRetreiverBase
    {
        /// <summary>
        /// This is compared with the COMException ErrorCode after a uint cast, because ErrorCode is
        /// a signed int and this value lies above int.MaxValue.
        /// </summary>
        private const uint ServerCallRetryLater = 2147549450u;

        private readonly Dictionary<string, DocumentInfo> _documents = new Dictionary<string, DocumentInfo>();

        protected override bool CheckForProcess(ApplicationInfo application)
        {
            return application.BaseFileName.Equals("Inventor.exe", StringComparison.OrdinalIgnoreCase);
        }

        protected override DocumentInfo GetDocumentInfo(ApplicationInfo application)
        {
            DocumentInfo doc;
            try
            {
                doc = ReadActiveDocument();
            }
            catch (COMException e) when ((uint)e.ErrorCode == ServerCallRetryLater)
            {
                // Inventor is busy: the document last kept for this window is given.
                _documents.TryGetValue(application.WindowTitle, out doc);
                return doc;
            }
            // A null result also replaces the stored entry, so a later busy call for this title
            // returns null.
            _documents[application.WindowTitle] = doc;
            return doc;
        }

        private DocumentInfo ReadActiveDocument()
        {
            dynamic inventor = null;
            dynamic activeDoc = null;
            try
            {
                inventor = COMHelper.GetObject("Inventor.Application");
                activeDoc = ReflectionDynamicWrapperExtension.AsReflectionDynamic(inventor).ActiveDocument;

                dynamic filePathAndName = ReflectionDynamicWrapperExtension.AsReflectionDynamic(activeDoc).FullFileName;
                if (string.IsNullOrEmpty(filePathAndName))
                    return null;

                DocumentInfo doc = new DocumentInfo();
                doc.FriendlyName = Path.GetFileName(filePathAndName);
                doc.FullName = filePathAndName;
                doc.DocumentType = "File";
                return doc;
            }
            finally
            {
                // This runs on every exit, including the early null return and any thrown
                // exception.
                if (inventor != null)
                    Marshal.FinalReleaseComObject(inventor);
            }
        }
    }
}

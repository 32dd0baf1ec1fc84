/*
 * Stand-in for the ArcObjects Framework and ArcMapUI assemblies: the running application with its
 * document, views and status bar, kept in memory and driven by the stand-in ArcMap or a test.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
    [ComImport, Guid("56F51B89-7859-410E-8405-54854179D65D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplication
    {
        IMxDocument Document { get; }
        IStatusBar StatusBar { get; }
        int hWnd { get; }
    }

    public class AppRefClass : IApplication
    {
        public IMxDocument Document { get { return StandInHost.Current.Document; } }
        public IStatusBar StatusBar { get { return StandInHost.Current.StatusBar; } }
        public int hWnd { get { return StandInHost.Current.hWnd; } }
    }

    public static class StandInHost
    {
        internal static IApplication Current;

        public static event EventHandler ContentsChanged;
        public static event Action<string> StatusMessage;

        public static IApplication Start()
        {
            StyleGalleryClass.ResetStore();
            Current = new Application();
            return Current;
        }

        internal static void OnContentsChanged()
        {
            if (ContentsChanged != null) ContentsChanged(null, EventArgs.Empty);
        }

        internal static void OnStatusMessage(string text)
        {
            if (StatusMessage != null) StatusMessage(text);
        }

        private class Application : IApplication
        {
            private readonly IMxDocument document = new MxDocument();
            private readonly IStatusBar statusBar = new StatusBar();
            public IMxDocument Document { get { return document; } }
            public IStatusBar StatusBar { get { return statusBar; } }
            /// <summary>
            /// hWnd is always 0 here, whereas the ArcObjects application reports its main window's
            /// handle.
            /// </summary>
            public int hWnd { get { return 0; } }
        }

        private class MxDocument : IMxDocument, IActiveView, IContentsView
        {
            private readonly IMap map = new MapClass() { Name = "Layers" };
            public IMap FocusMap { get { return map; } }
            public IActiveView ActiveView { get { return this; } }
            public IContentsView CurrentContentsView { get { return this; } }
            public bool ProcessEvents { get; set; }
            public void UpdateContents() { OnContentsChanged(); }
            public void Refresh() { OnContentsChanged(); }
            public void Refresh(object item) { OnContentsChanged(); }
        }

        private class StatusBar : IStatusBar, IAnimationProgressor
        {
            public IAnimationProgressor ProgressAnimation { get { return this; } }
            /// <summary>
            /// The pane number is ignored and each message only reaches StatusMessage listeners;
            /// the progress animation, Show and Hide below do nothing, unlike the ArcObjects status
            /// bar.
            /// </summary>
            public void set_Message(int pane, string text) { OnStatusMessage(text); }
            public void PlayProgressAnimation(bool playAnimation) { }
            public void Show() { }
            public void Hide() { }
        }
    }

    [ComImport, Guid("85511663-FC01-4F2A-8AD7-D09C7898EB93"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProgressDialogFactory
    {
        IStepProgressor Create(ITrackCancel trackCancel, int parentWindow);
    }

    public class ProgressDialogFactoryClass : IProgressDialogFactory
    {
        public IStepProgressor Create(ITrackCancel trackCancel, int parentWindow)
        {
            // Create always throws here, where ArcObjects returns a step progressor shown in a
            // progress dialog.
            throw new NotSupportedException("the stand-in has no geodatabase");
        }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    [ComImport, Guid("698A5EA4-5E0D-4173-8884-DCDC1AEDB4C3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMxDocument
    {
        IMap FocusMap { get; }
        IActiveView ActiveView { get; }
        IContentsView CurrentContentsView { get; }
        void UpdateContents();
    }

    [ComImport, Guid("4CB29064-D9E5-48C3-BB1C-54C0F67521DD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IContentsView
    {
        bool ProcessEvents { set; }
        void Refresh(object item);
    }
}

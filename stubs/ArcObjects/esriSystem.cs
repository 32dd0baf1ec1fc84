/*
 * Stand-in for the ArcObjects esriSystem assembly: status bar, UIDs, cloning, cancel trackers and
 * progressors as the add-in calls them.
 */
using System.Runtime.InteropServices;

namespace ESRI.ArcGIS.esriSystem
{
    [ComImport, Guid("B7CEB567-7F1B-4CAD-82BB-69077623A58B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStatusBar
    {
        void set_Message(int pane, string text);
        IAnimationProgressor ProgressAnimation { get; }
        void PlayProgressAnimation(bool playAnimation);
    }

    [ComImport, Guid("963FE6ED-1E22-4F38-A4D7-2A0750D69039"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnimationProgressor
    {
        void Show();
        void Hide();
    }

    [ComImport, Guid("9E3ECB8E-7125-48D1-9530-91CF5CD2D29F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUID
    {
        object Value { get; set; }
    }

    [ComImport, Guid("DA8A8806-7EB2-4C23-89BF-CCBBF8B40DAF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(UIDClass))]
    public interface UID : IUID
    {
    }

    public class UIDClass : UID, IUID
    {
        public object Value { get; set; }
    }

    [ComImport, Guid("161BD376-29D0-4CDF-9E29-3B0860130EBE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClone
    {
        IClone Clone();
    }

    [ComImport, Guid("2EDB7BDE-AE45-44AD-A0D8-34CEEC8623CE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITrackCancel
    {
        void Cancel();
    }

    public class CancelTrackerClass : ITrackCancel
    {
        /// <summary>
        /// Cancel does nothing in this stub, whereas the ArcObjects cancel tracker records the
        /// request so that later progress checks report it.
        /// </summary>
        public void Cancel()
        {
        }
    }

    [ComImport, Guid("3E6C060B-D52A-4249-BDEA-4442587CF5D7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStepProgressor
    {
        int MinRange { get; set; }
        int MaxRange { get; set; }
        int StepValue { get; set; }
        void Step();
    }

    public enum esriProgressAnimationTypes
    {
        esriProgressGlobe
    }

    [ComImport, Guid("0D152206-E746-49B8-9DDD-9BF084B1B125"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProgressDialog2
    {
        bool CancelEnabled { get; set; }
        string Description { get; set; }
        string Title { get; set; }
        esriProgressAnimationTypes Animation { get; set; }
        void HideDialog();
    }
}

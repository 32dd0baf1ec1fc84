/*
 * Stand-in for the add-in framework (ESRI.ArcGIS.Desktop.AddIns): the button base class that the
 * host creates, clicks and asks to update itself.
 */
namespace ESRI.ArcGIS.Desktop.AddIns
{
    public abstract class Button
    {
        public bool Enabled { get; set; } = true;

        protected virtual void OnClick()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        public void Click()
        {
            OnClick();
        }

        public void Update()
        {
            OnUpdate();
        }
    }
}

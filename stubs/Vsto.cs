// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Ribbon, .Word): part of the host program, which
// can't be had here. Plain objects with only the members the add-in calls, plus the few a host needs to
// raise the add-in's start, the ribbon's Load and a button's Click. Not VSTO: nothing is drawn in Word.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public interface CustomTaskPane
    {
        bool Visible { get; set; }
        UserControl Control { get; }
    }

    public interface Factory
    {
        Ribbon.RibbonFactory GetRibbonFactory();
    }

    /// <summary>A task pane: while visible its control is shown in a window, as Word docks it beside the document.</summary>
    public class CustomTaskPaneClass : CustomTaskPane
    {
        readonly Form window;
        public CustomTaskPaneClass(UserControl control, string title)
        {
            Control = control;
            window = new Form { Text = title, ClientSize = control.Size, ShowInTaskbar = false };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.FormClosing += (s, e) => { e.Cancel = e.CloseReason == CloseReason.UserClosing; window.Hide(); };
        }
        public UserControl Control { get; }
        public bool Visible
        {
            get => window.Visible;
            set { if (value) window.Show(); else window.Hide(); }
        }
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPaneClass(control, title);
            Add(pane);
            return pane;
        }
    }

    public class AddInBase
    {
        protected AddInBase(Factory factory) { }
        public event EventHandler Startup;
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();
        /// <summary>What the host does once it has loaded the add-in.</summary>
        public void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
    }
}

namespace Microsoft.Office.Tools.Word
{
    public interface ApplicationFactory : Factory { }

    public class ApplicationFactoryClass : ApplicationFactory
    {
        readonly Ribbon.RibbonFactoryClass ribbonFactory = new Ribbon.RibbonFactoryClass();
        public Ribbon.RibbonFactory GetRibbonFactory() => ribbonFactory;
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public interface RibbonFactory
    {
        RibbonTab CreateRibbonTab();
        RibbonGroup CreateRibbonGroup();
        RibbonButton CreateRibbonButton();
    }

    public interface RibbonControlId { RibbonControlIdType ControlIdType { get; set; } }

    public interface RibbonComponent
    {
        string Name { get; set; }
        string Label { get; set; }
        void SuspendLayout();
        void ResumeLayout(bool performLayout);
        void PerformLayout();
    }

    public interface RibbonControl { string Name { get; set; } string Label { get; set; } }

    public interface RibbonTab : RibbonComponent
    {
        RibbonControlId ControlId { get; }
        IList<RibbonGroup> Groups { get; }
    }

    public interface RibbonGroup : RibbonComponent
    {
        IList<RibbonControl> Items { get; }
    }

    public interface RibbonButton : RibbonControl
    {
        Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        Image Image { get; set; }
        string ScreenTip { get; set; }
        bool ShowImage { get; set; }
        string OfficeImageId { get; set; }
        event RibbonControlEventHandler Click;
        /// <summary>What the host does when the user clicks the button.</summary>
        void PerformClick();
    }

    public class RibbonFactoryClass : RibbonFactory
    {
        internal readonly List<RibbonBase> ribbons = new List<RibbonBase>();
        public RibbonTab CreateRibbonTab() => new Component();
        public RibbonGroup CreateRibbonGroup() => new Component();
        public RibbonButton CreateRibbonButton() => new Component();

        /// <summary>
        /// One class serves as tab, group, button and control id, so each component the factory
        /// makes has every member of all four, and ControlId is the component itself; VSTO creates
        /// a distinct object of each kind.
        /// </summary>
        class Component : RibbonTab, RibbonGroup, RibbonButton, RibbonControlId
        {
            public string Name { get; set; }
            public string Label { get; set; }
            /// <summary>
            /// Layout calls do nothing here; in VSTO, SuspendLayout holds the ribbon's layout logic
            /// until ResumeLayout.
            /// </summary>
            public void SuspendLayout() { }
            public void ResumeLayout(bool performLayout) { }
            public void PerformLayout() { }
            public RibbonControlId ControlId => this;
            public RibbonControlIdType ControlIdType { get; set; }
            public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
            public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
            public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
            public Image Image { get; set; }
            public string ScreenTip { get; set; }
            public bool ShowImage { get; set; }
            public string OfficeImageId { get; set; }
            public event RibbonControlEventHandler Click;
            public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonBase : System.ComponentModel.Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            (factory as RibbonFactoryClass)?.ribbons.Add(this);
        }
        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        /// <summary>What the host does when the ribbon is shown.</summary>
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
        /// <summary>The button with this name, as the host finds it on the ribbon.</summary>
        public RibbonButton Button(string name) =>
            Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().FirstOrDefault(b => b.Name == name);
    }

    public class RibbonCollectionBase
    {
        readonly RibbonFactory factory;
        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase => (factory as RibbonFactoryClass)?.ribbons.OfType<T>().FirstOrDefault();
    }
}

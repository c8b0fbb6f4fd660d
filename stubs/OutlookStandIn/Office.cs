// Stand-in for Office's command bars (the Outlook host is not rebuilt here). The explorer's menu
// bar and "Standard" toolbar hold the controls an add-in adds; the stand-in host shows them as
// real menu items and buttons that call Execute().
using System;
using System.Collections;
using System.Collections.Generic;
using stdole;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        private readonly CommandBar menuBar = new CommandBar("Menu Bar");
        private readonly CommandBar standard = new CommandBar("Standard");

        public CommandBar ActiveMenuBar
        {
            get { return menuBar; }
        }

        public CommandBar this[object Index]
        {
            // Looks bars up by name only, and knows just these two: an unknown name gives null
            // here, where Office raises an error, and a non-string index throws
            // InvalidCastException, where Office also takes a 1-based number.
            get { return (string)Index == standard.Name ? standard : (string)Index == menuBar.Name ? menuBar : null; }
        }
    }

    public class CommandBar
    {
        private readonly CommandBarControls controls = new CommandBarControls();

        internal CommandBar(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public CommandBarControls Controls
        {
            get { return controls; }
        }

        /// <summary>
        /// The first control of the given type and tag (Type.Missing matches any), visible only
        /// when Visible is true, looking into popups when Recursive is true; null when none.
        /// </summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            // Id is ignored in this stub, unlike Office, which also matches controls by their Id.
            return controls.Find(Type, Tag, Visible is bool && (bool)Visible, Recursive is bool && (bool)Recursive);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> list = new List<CommandBarControl>();

        public int Count
        {
            get { return list.Count; }
        }

        public CommandBarControl this[int Index]
        {
            get { return list[Index - 1]; }
        }

        /// <summary>
        /// Adds a button or popup; Before (1-based) places it, otherwise it goes last.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            // Id, Parameter and Temporary are ignored here: each control is a new custom button or
            // popup, never the built-in control that a given Id adds in Office.
            CommandBarControl control;
            if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
            {
                control = new CommandBarPopup();
            }
            else
            {
                control = new CommandBarButton();
            }
            control.Owner = this;
            if (Before is int && (int)Before >= 1 && (int)Before <= list.Count)
            {
                list.Insert((int)Before - 1, control);
            }
            else
            {
                list.Add(control);
            }
            return control;
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToArray().GetEnumerator();
        }

        internal void Remove(CommandBarControl control)
        {
            list.Remove(control);
        }

        internal CommandBarControl Find(object type, object tag, bool visibleOnly, bool recursive)
        {
            foreach (CommandBarControl control in list)
            {
                if ((type is MsoControlType && (MsoControlType)type != control.Type)
                    || (tag is string && (string)tag != control.Tag)
                    || (visibleOnly && !control.Visible))
                {
                    if (recursive && control is CommandBarPopup)
                    {
                        CommandBarControl inner = ((CommandBarPopup)control).Controls.Find(type, tag, visibleOnly, true);
                        if (inner != null)
                        {
                            return inner;
                        }
                    }
                    continue;
                }
                return control;
            }
            return null;
        }
    }

    public abstract class CommandBarControl
    {
        internal CommandBarControls Owner;

        protected CommandBarControl()
        {
            Visible = true;
        }

        public string Caption { get; set; }

        public string Tag { get; set; }

        public bool Visible { get; set; }

        internal abstract MsoControlType Type { get; }

        public void Delete(object Temporary)
        {
            Owner.Remove(this);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        private readonly CommandBarControls controls = new CommandBarControls();

        public CommandBarControls Controls
        {
            get { return controls; }
        }

        internal override MsoControlType Type
        {
            get { return MsoControlType.msoControlPopup; }
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public IPictureDisp Picture { get; set; }

        public IPictureDisp Mask { get; set; }

        internal override MsoControlType Type
        {
            get { return MsoControlType.msoControlButton; }
        }

        /// <summary>
        /// Runs the button as a click on it would.
        /// </summary>
        public void Execute()
        {
            bool cancelDefault = false;
            if (Click != null)
            {
                Click(this, ref cancelDefault);
            }
        }
    }
}

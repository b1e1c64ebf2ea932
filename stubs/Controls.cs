// Stand-in for the map application's SDK: the web controls that the host's add-ins build on.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Talbenor.Web.UI.Common.Util;

namespace Talbenor.Web.UI.Controls
{
    /// <summary>
    /// Stand-in: a button the host can place on its toolbar.
    /// </summary>
    public abstract class ButtonBase : WebControl
    {
    }

    /// <summary>
    /// Stand-in: what the host's dialogs and admin controls share: a div holding the child
    /// controls, the licence check, the script includes and the client object.
    /// </summary>
    public abstract class ClientControlBase : CompositeControl
    {
        /// <summary>
        /// The client class that the control's object is made from.
        /// </summary>
        public string ControlClass { get; set; }

        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Div;

        // The licence is the host's: this stand-in holds none, so every check refuses.
        public virtual bool IsLicenced()
        {
            return false;
        }

        public virtual bool IsLicenced(string key)
        {
            return false;
        }

        public virtual bool IsLicenced(string key, string version)
        {
            return false;
        }

        /// <summary>
        /// Adds a script include, under name, for a script resource of the host's assembly.
        /// </summary>
        public void EmitJavascriptFrom(string name, string resource)
        {
            EmitJavascriptFrom(name, resource, typeof(ClientControlBase));
        }

        /// <summary>
        /// Adds a script include, under name, for a script resource of the assembly of type.
        /// </summary>
        public void EmitJavascriptFrom(string name, string resource, Type type)
        {
            Page.ClientScript.RegisterClientScriptInclude(type, name, Page.ClientScript.GetWebResourceUrl(type, resource));
        }

        /// <summary>
        /// The body of the object literal that configures the client object.
        /// </summary>
        public abstract string GetConfig();

        /// <summary>
        /// The script that makes the client object.
        /// </summary>
        public virtual string GetJSObject()
        {
            return string.Format("new {0}({{{1}}});", ControlClass, GetConfig());
        }

        public string GetJsonString(string value)
        {
            return Utilities.GetJsonString(value);
        }

        public string EscapeInvalidJavascriptChars(string value)
        {
            return Utilities.EscapeInvalidJavascriptChars(value);
        }

        protected string ToJson(string value)
        {
            return GetJsonString(EscapeInvalidJavascriptChars(value));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Without the licence the client scripts are not emitted, so neither is their object.
            if (Visible && IsLicenced())
                Page.ClientScript.RegisterStartupScript(GetType(), ClientID, GetJSObject(), true);
        }
    }
}

namespace Talbenor.Web.UI.Controls.Dialog
{
    /// <summary>
    /// Stand-in: the widths a host dialog comes in.
    /// </summary>
    public enum DialogWidthEnum
    {
        Preset_Small,
        Large
    }

    /// <summary>
    /// Stand-in: a dialog that the host opens from its menu item.
    /// </summary>
    public abstract class DialogBase : ClientControlBase
    {
        protected DialogBase(string clientClass)
        {
            ControlClass = clientClass;
        }

        public string MenuItemID { get; set; }

        public DialogWidthEnum DialogWidth { get; set; }

        public string FooterId { get; set; }

        public string MenuId { get; set; }

        public string TitleText { get; set; }

        public string CloseText { get; set; }

        public string MapId { get; set; }

        public string DialogControllerID { get; set; }

        public double DialogHeightFactor { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Title, TitleText);
            base.AddAttributesToRender(writer);
        }

        public override string GetConfig()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "id:{0},menuItemId:{1},menuId:{2},footerId:{3},mapId:{4},dialogControllerId:{5},titleText:{6},closeText:{7},dialogWidth:{8},dialogHeightFactor:{9}",
                ToJson(ClientID), ToJson(MenuItemID), ToJson(MenuId), ToJson(FooterId), ToJson(MapId), ToJson(DialogControllerID),
                ToJson(TitleText), ToJson(CloseText), ToJson(DialogWidth.ToString()), DialogHeightFactor);
        }
    }
}

namespace Talbenor.Web.UI.Controls.Admin
{
    /// <summary>
    /// Stand-in: a control of the host's admin page that stores configuration values.
    /// </summary>
    public abstract class AdminControlBase : ClientControlBase
    {
        public string UpdatingText { get; set; }

        public string UpdateSuccessText { get; set; }

        public string UpdateFailedText { get; set; }

        /// <summary>
        /// Adds control, after its label when there is one, in a div of its own to parent.
        /// </summary>
        public void AddControlWithContainer(Control control, Control label, string containerId, Control parent)
        {
            var container = new HtmlGenericControl("div") { ID = containerId };
            if (label != null)
                container.Controls.Add(label);
            container.Controls.Add(control);
            parent.Controls.Add(container);
        }

        public override string GetConfig()
        {
            return string.Format("id:{0},updateSuccessText:{1},updateFailedText:{2}",
                ToJson(ClientID), ToJson(UpdateSuccessText), ToJson(UpdateFailedText));
        }
    }
}

namespace Talbenor.Web.UI.Controls.Button
{
    /// <summary>
    /// Stand-in: the host's button, rendered by its parent when allowed.
    /// </summary>
    public class Button : ButtonBase
    {
        public bool AllowParentToRender { get; set; }

        public string LabelText { get; set; }

        public bool ShowText { get; set; }

        public string IconCssClass { get; set; }

        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Button;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (AllowParentToRender)
                base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(IconCssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, IconCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();
            }
            if (ShowText)
                writer.WriteEncodedText(LabelText);
        }

        /// <summary>
        /// Declares a client variable named by the button's ID that holds its element.
        /// </summary>
        public string RenderJavascript()
        {
            return string.Format("var {0}=document.getElementById({1});", ID, Utilities.GetJsonString(ClientID));
        }
    }
}

namespace Talbenor.Web.UI.Controls.Menu
{
    /// <summary>
    /// Stand-in: an entry of the host's menu that links to its dialog.
    /// </summary>
    public class MenuItem : WebControl
    {
        public MenuItem() : base(HtmlTextWriterTag.Li)
        {
        }

        public string DialogID { get; set; }

        public string Text { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#" + DialogID);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(Text);
            writer.RenderEndTag();
        }
    }
}

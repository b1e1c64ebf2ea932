// Stand-in for the map application's SDK: the contract the host reads from each add-in it loads.
using System;
using System.Collections.Generic;
using Talbenor.Web.UI.Controls;
using Talbenor.Web.UI.Controls.Dialog;
using Talbenor.Web.UI.Controls.Menu;
using Talbenor.Web.UI.OpenLayers;

namespace Talbenor.Web.UI.Interfaces
{
    /// <summary>
    /// Stand-in: an add-in component; the host puts its menu item and dialog on the page.
    /// </summary>
    public interface IWMLExtenderComponent
    {
        MenuItem ControlMenuItem { get; }
        DialogBase ControlDialog { get; }
        ButtonBase ToolStripButton { get; }
        OLControlBase MapControl { get; }
        bool IsAdminControl { get; }
        bool IsAuthenticated { get; }
        string DialogControllerID { get; }
        string MapId { get; }
        string FooterId { get; }
        string MenuId { get; }
        Dictionary<string, Type> WebScriptUrls { get; }
        string FriendlyName { get; }
    }
}

namespace Talbenor.Web.UI.OpenLayers
{
    /// <summary>
    /// Stand-in: a client map control an add-in may hand to the host.
    /// </summary>
    public abstract class OLControlBase : System.Web.UI.Control
    {
    }
}

using Talbenor.Web.UI.Common.Util;
using Talbenor.Web.UI.Controls;
using Talbenor.Web.UI.Controls.Dialog;
using Talbenor.Web.UI.Interfaces;
using Talbenor.Web.UI.OpenLayers;
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Talbenor.WML.EditingExtender.Admin
{
	/// <summary>
	/// The server side corner stone element that describes the configuration user control.
	/// </summary>
	public class EditingComponent : IWMLExtenderComponent, INamingContainer
	{
		/// <summary>
		/// Must equal AdminControl's RESOURCE_BASE so menu, dialog and control texts come from one
		/// resource set.
		/// </summary>
		private const string RESOURCE_BASE = "Talbenor.WML.EditingExtender.Resources";

		/// <summary>
		/// Creates the admin menu item and the configuration dialog.
		/// </summary>
		public EditingComponent()
		{
			// Marks the component for the admin page. IsAuthenticated is false, so no signed-in
			// user is required beyond admin access.
			IsAdminControl = true;
			IsAuthenticated = false;
			// Left empty: this component registers no pages or handlers of its own.
			WebScriptUrls = new Dictionary<string, Type>();

			// DialogID must equal the dialog's ID below, and the dialog's MenuItemID must equal
			// this item's ID, so the menu entry opens the dialog.
			ControlMenuItem = new Web.UI.Controls.Menu.MenuItem
			{
				DialogID = "EditingAdminDlg",
				ID = "EditingAdminMenuItem",
				Text = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_MainMenu", "configure edit add-in")
			};

			// Kept hidden until the menu item opens it. FooterId and MenuId are read from this
			// component's properties, which are expression-bodied and so are already valid inside
			// the constructor.
			ControlDialog = new AdminDialog
			{
				ID = "EditingAdminDlg",
				MenuItemID = "EditingAdminMenuItem",
				DialogWidth = DialogWidthEnum.Large,
				CssClass = "hidden",
				FooterId = FooterId,
				MenuId = MenuId,
				TitleText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_DialogTitle", "configure edit add-in"),
				CloseText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_CloseText", "close"),
				SwdHelpText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SWDText", "edit swd"),
				EditableLayersHelpText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayersText", "editable layers"),
				OpenButtonText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayersOpenText", "open"),
				SelectLayerText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayersSelectLayer", "select layer"),
				SessionFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SessionFailed", "failed to create session"),
				OverlayDetailsFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlayDetailsFailed", "failed to gets overlay details for {0}"),
				OverlaysFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_OverlaysFailed", "failed to get overlays"),
				SchemaPopulationFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaPopulationFailed", "failed to get schema details for overlay {0} column index {1}"),
				SchemaFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_Error_SchemaFailed", "failed to get schema"),
				GettingSchemaText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_GettingSchemaText", "getting schema"),
				LoadingLayersText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_LoadingLayersText", "loading layers"),
				CreateSchemaFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_CreateSchemaFailedText", "failed to create schema data"),
				CreatingSchemaText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_CreatingSchemaText", "loading schema data"),
				UpdatingText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdatingText", "updating"),
				UpdateSuccessText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateSuccessText", "update sucessfull"),
				UpdateFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_UpdateFailedText", "update failed"),
				MetaDataFailedText = Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_EditableLayers_MetadataFailedText", "failed to get layer info from config database")
			};
		}

		/// <summary>
		/// The control menu item.
		/// </summary>
		public Web.UI.Controls.Menu.MenuItem ControlMenuItem { get; }
		/// <summary>
		/// The user control dialog box.
		/// </summary>
		public DialogBase ControlDialog { get; }

		/// <summary>
		/// The <see cref="ButtonBase"/> to be added to the client side toolbar.
		/// </summary>
		/// <remarks>
		/// This property should only be set if positioning of the button is required.
		/// Totally optional and not required to use.
		/// </remarks>
		public ButtonBase ToolStripButton => null;

		/// <summary>
		/// The <see cref="OLControlBase"/> to be added to the client side map control.
		/// </summary>
		/// <remarks>This property is totally optional and not required to use.</remarks>
		public OLControlBase MapControl => null;

		/// <summary>
		/// Is control an administration type control.
		/// </summary>
		public bool IsAdminControl { get; }

		/// <summary>
		/// Does the control need a valid authenticated user.
		/// </summary>
		public bool IsAuthenticated { get; }

		/// <summary>
		/// The js control dialog controller id.
		/// </summary>
		public string DialogControllerID => "dController";

		/// <summary>
		/// The client side map Id to be used for this control.
		/// </summary>
		public string MapId => "theMap";

		/// <summary>
		/// The container Id for the control. If not provided, item will be added to the end of
		/// the page. If no container can be found the item is appened at the end of the page.
		/// </summary>
		public string FooterId => "sortable";

		/// <summary>
		/// The client side menu id.
		/// </summary>
		public string MenuId => null;

		/// <summary>
		/// The collection of web urls relative to the component.
		/// </summary>
		/// <value>The collection of web urls.</value>
		/// <example>
		/// <code>
		/// WebScriptUrls.Add("relative/path/my-page.aspx",typeof(HttpHandler));
		/// </code>
		/// There are three supported types:
		/// System.Web.UI.Page - .aspx pages that need to be supported, eg. /foo/my-page.aspx
		/// Talbenor.Web.UI.IRPC.IHttpRemoteProcedureCall -  webservice files that conform to the interface.
		/// System.Web.DefaultHttpHandler - System.Web.IHttpHandler
		/// </example>
		public Dictionary<string, Type> WebScriptUrls { get; }

		/// <summary>
		/// The friendly name of component for injection into the admin page.
		/// </summary>
		/// <remarks>The text should be genuinly speeling friendly.</remarks>
		/// <value>The friendly name.</value>
		public string FriendlyName => Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_FriendlyName", "configure edit add-in");
	}
}

using Talbenor.Web.UI.Common.Util;
using Talbenor.Web.UI.Controls;
using Talbenor.Web.UI.Controls.Admin;
using Talbenor.Web.UI.Controls.Dialog;
using Talbenor.Web.UI.OpenLayers;
using System;
using System.Web.UI;

namespace Talbenor.WML.EditingExtender.Admin
{
	/// <summary>
	/// Server side admin control dialog.
	/// </summary>
	public class AdminDialog : DialogBase
	{
		/// <summary>
		/// The text used to label the SWD attribute text control.
		/// </summary>
		public string SwdHelpText { get; set; }

		/// <summary>
		/// The text used to label the editable layers select control.
		/// </summary>
		public string EditableLayersHelpText { get; set; }

		/// <summary>
		/// The text used to label the Open button for the schema.
		/// </summary>
		public string OpenButtonText { get; set; }

		/// <summary>
		/// The text used to label the editable layers select control when no layer has been chosen.
		/// </summary>
		public string SelectLayerText { get; set; }

		/// <summary>
		/// The message to display to the user when session creation may fail.
		/// </summary>
		public string SessionFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving overlay collection may fail.
		/// </summary>
		public string OverlaysFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving overlay details may fail.
		/// </summary>
		public string OverlayDetailsFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving the edit schema may fail.
		/// </summary>
		public string SchemaFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when populating retrieving metadata for attributes with enumerated value may fail.
		/// </summary>
		public string SchemaPopulationFailedText { get; set; }

		/// <summary>
		/// The text to display when retrieving schema.
		/// </summary>
		public string GettingSchemaText { get; set; }

		/// <summary>
		/// The text to display when loading editable layers.
		/// </summary>
		public string LoadingLayersText { get; set; }

		/// <summary>
		/// The message to display to the user when creating the default schema may fail.
		/// </summary>
		public string CreateSchemaFailedText { get; set; }


		/// <summary>
		/// The text to display when creating the edit schema.
		/// </summary>
		public string CreatingSchemaText { get; set; }

		/// <summary>
		/// The text to display when updating a configuration value.
		/// </summary>
		public string UpdatingText { get; set; }

		/// <summary>
		/// The text to display when updating a configuration value is successful.
		/// </summary>
		public string UpdateSuccessText { get; set; }

		/// <summary>
		/// The text to display when updating a configuration value fails.
		/// </summary>
		public string UpdateFailedText { get; set; }


		/// <summary>
		/// The message to display to the user when retrieving layer configuration metadata encounters an error.
		/// </summary>
		public string MetaDataFailedText { get; set; }


		/// <inheritdoc/>
		public AdminDialog() : base("Talbenor.UI.Extension.Dialogs.EditingAdminDialog")
		{
		}

		/// <inheritdoc/>
		protected override void CreateChildControls()
		{
			// The base dialog is built first, and the admin control is added after it.
			base.CreateChildControls();

			// Every text is copied from the dialog, so the control always shows the localised
			// strings set by EditingComponent. The ID stays fixed because the client dialog script
			// finds the control by it.
			var adminControl = new AdminControl
			{
				ID = "configureEditControl",
				SwdHelpText = SwdHelpText,
				EditableLayersHelpText = EditableLayersHelpText,
				OpenButtonText = OpenButtonText,
				SelectLayerText = SelectLayerText,
				SessionFailedText = SessionFailedText,
				OverlayDetailsFailedText = OverlayDetailsFailedText,
				OverlaysFailedText = OverlaysFailedText,
				SchemaFailedText = SchemaFailedText,
				SchemaPopulationFailedText = SchemaPopulationFailedText,
				LoadingLayersText = LoadingLayersText,
				GettingSchemaText = GettingSchemaText,
				CreatingSchemaText = CreatingSchemaText,
				CreateSchemaFailedText = CreateSchemaFailedText,
				UpdatingText = UpdatingText,
				UpdateFailedText = UpdateFailedText,
				UpdateSuccessText = UpdateSuccessText,
				MetaDataFailedText = MetaDataFailedText
			};
			// Added during CreateChildControls so the control joins the dialog's naming container
			// and takes part in the page lifecycle.
			Controls.Add(adminControl);

		}

		//licence check
		/// <inheritdoc/>
		public override bool IsLicenced()
		{
			// Must match AdminControl's key and version; otherwise the dialog could render without
			// its control's script, or the other way round.
			return IsLicenced("GeognoSIS|Webmap|Add|EDT", "9.0");
		}

		/// <inheritdoc/>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Visible && IsLicenced())
			{
				// In debug the base admin dialog script is emitted separately because the readable
				// dialog script depends on it; the minified bundle is used without it.
				if (System.Web.HttpContext.Current.IsDebuggingEnabled)
				{
					//ensure base file is emitted as it is now required for composed dialogs
					EmitJavascriptFrom("AdminDialogBase.js", "Talbenor.Web.UI.Controls.Admin.Dialogs.Resources.AdminDialogBase.js");

					//script resource
					EmitJavascriptFrom("Talbenor.UI.Extension.Dialogs.EditingAdminDialog.js",
					"Talbenor.WML.EditingExtender.Admin.Resources.Talbenor.UI.Extension.Dialogs.EditingAdminDialog.js",
					GetType());
				}
				else
				{
					//minified
					EmitJavascriptFrom("Talbenor.UI.Editing.Admin.min.js",
					"Talbenor.WML.EditingExtender.Admin.Resources.Talbenor.UI.Editing.Admin.min.js",
					GetType());
				}
			}
		}
	}
}

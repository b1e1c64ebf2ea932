/*
 * Builds the server-side part of the editing add-in's admin panel and the configuration text that
 * goes with it to client script. CreateChildControls adds two divs. The first holds a read-only
 * SWD text box, a layer select and an open button. The second, the schema div, is left empty.
 * CreateChildControls and GetConfig both take the first GeognoSIS8Overlay of the default map from
 * GetInitialGeognoSisOverlay, which caches it in a field. GetConfig joins the base config, the
 * messages, the data type labels, the schema UI labels and the overlay settings into one
 * comma-separated fragment, and GetJSObject puts the open button's script before the base object.
 * GetJSObject always reads m_openButton, and GetConfig does whenever an overlay exists, so both
 * rely on CreateChildControls having run first.
 */
using Talbenor.Configuration;
using Talbenor.Web.UI.Common.Util;
using Talbenor.Web.UI.Controls;
using Talbenor.Web.UI.Controls.Admin;
using Talbenor.Web.UI.Controls.Button;
using Talbenor.Web.UI.OpenLayers;
using System;
using System.Linq;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Button = Talbenor.Web.UI.Controls.Button.Button;

namespace Talbenor.WML.EditingExtender.Admin
{
	/// <summary>
	/// The server side configuration Editing add-in control.
	/// </summary>
	public class AdminControl : AdminControlBase, INamingContainer
	{
		/// <summary>
		/// Resource set passed to every Utilities.GetResourceString call in this class; each call
		/// also gives an English fallback used as the label text.
		/// </summary>
		private const string RESOURCE_BASE = "Talbenor.WML.EditingExtender.Resources";
		/// <summary>
		/// Filled by the first successful GetInitialGeognoSisOverlay call; while no overlay is
		/// found it stays null and the lookup is repeated on each call.
		/// </summary>
		private GeognoSIS8Overlay m_initialOverlay;
		/// <summary>
		/// Created in CreateChildControls; GetConfig sends its ID to the client and GetJSObject
		/// emits its script, so it must be a field rather than a local.
		/// </summary>
		private Button m_openButton;

		/// <summary>
		/// The text used to label the SWD attribute text control.
		/// </summary>
		public string SwdHelpText{get;set;}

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
		/// The message to display to the user when session creation encounters an error.
		/// </summary>
		public string SessionFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving overlay collection encounters an error.
		/// </summary>
		public string OverlaysFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving overlay details encounters an error.
		/// </summary>
		public string OverlayDetailsFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving the edit schema encounters an error.
		/// </summary>
		public string SchemaFailedText { get; set; }

		/// <summary>
		/// The message to display to the user when populating retrieving metadata for attributes with enumerated value encounters an error.
		/// </summary>
		public string SchemaPopulationFailedText { get; set; }

		/// <summary>
		/// The text to display when retrieving schema.
		/// </summary>
		public string GettingSchemaText { get; set; }

		/// <summary>
		/// The message to display to the user when retrieving layer configuration metadata encounters an error.
		/// </summary>
		public string MetaDataFailedText { get; set; }

		/// <summary>
		/// The text to display when loading editable layers.
		/// </summary>
		public string LoadingLayersText { get; set; }

		/// <summary>
		/// The message to display to the user when creating the default schema encounters an error.
		/// </summary>
		public string CreateSchemaFailedText { get; set; }

		/// <summary>
		/// The text to display when creating the edit schema.
		/// </summary>
		public string CreatingSchemaText { get; set; }


		/// <inheritdoc/>
		public AdminControl()
		{
			// Client class name; it matches the debug script file name emitted in OnPreRender.
			ControlClass = "Talbenor.UI.Extension.Controls.EditingAdminControl";
		}

		//licence check
		/// <inheritdoc/>
		public override bool IsLicenced()
		{
			// Passes a licence key and version to the base overload; OnPreRender emits no script
			// at all when this returns false.
			return IsLicenced("GeognoSIS|Webmap|Add|EDT", "9.0");
		}

		/// <inheritdoc/>
		protected override void OnPreRender(EventArgs e)
		{
			// The base pre-render runs first, whether or not this control then emits anything.
			base.OnPreRender(e);
			if (Visible && IsLicenced())
			{
				// IsDebuggingEnabled follows the compilation debug setting in web.config: debug
				// mode sends the readable script for this control alone, otherwise the minified
				// bundle that AdminDialog also emits.
				if (System.Web.HttpContext.Current.IsDebuggingEnabled)
				{
					//script resource
					EmitJavascriptFrom("Talbenor.UI.Extension.Controls.EditingAdminControl.js",
					"Talbenor.WML.EditingExtender.Admin.Resources.Talbenor.UI.Extension.Controls.EditingAdminControl.js",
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

		/// <inheritdoc/>
		protected override void CreateChildControls()
		{
			#region SWD attribute
			// Holds the SWD, layer and open-button containers; it is added to Controls only after
			// all three are built.
			var summaryContainer = new HtmlGenericControl("div")
			{
				ID = "summaryContainer"
			};
			summaryContainer.Attributes.Add("class", "EditAdminSummaryContainer");

			var swdInput = new HtmlInputText()
			{
				ID = "swdInput"
			};
			swdInput.Attributes.Add("class", "editAdminswdInput");
			// The SWD is shown for reference only; its value comes from configuration, not from
			// user input.
			swdInput.Disabled = true;

			// With no GeognoSIS8Overlay in the default map, the text box is left empty.
			GeognoSIS8Overlay initialGeognoSisOverlay = GetInitialGeognoSisOverlay();
			if (initialGeognoSisOverlay != null)
				swdInput.Value = initialGeognoSisOverlay.Swd;

			var swdInputLabel = new Label
			{
				Text = SwdHelpText,
				AssociatedControlID = swdInput.ID
			};
			swdInputLabel.Attributes.Add("class", "editAdminswdLabel");

			AddControlWithContainer(swdInput, swdInputLabel, "swdInputContainer", summaryContainer);


			#endregion

			#region Editable Layers


			var selectLayer = new HtmlSelect()
			{
				ID = "layersSelect"
			};
			selectLayer.Attributes.Add("class", "editAdminSelectLayer");
			// This placeholder is the only item added on the server; its value of -1 marks that no
			// layer is chosen.
			selectLayer.Items.Add(new ListItem(SelectLayerText, "-1"));

			var selectLayerLabel = new Label
			{
				Text = EditableLayersHelpText,
				AssociatedControlID = selectLayer.ID
			};
			selectLayerLabel.Attributes.Add("class", "editAdminSelectLayerLabel");
			AddControlWithContainer(selectLayer, selectLayerLabel, "selectLayerContainer", summaryContainer);

			// IconCssClass is null and ShowText is true, so the button shows its text label and no
			// icon.
			m_openButton = new Button
			{
				ID = "editAdminOpenButton",
				AllowParentToRender = true,
				LabelText = OpenButtonText,
				ShowText = true,
				IconCssClass = null,
				CssClass = "editAdminOpenButton ui-corner-all"
			};
			// A null label adds the button's container without a label.
			AddControlWithContainer(m_openButton, null, "openButtonInputContainer", summaryContainer);



			Controls.Add(summaryContainer);
			#endregion


			#region schema
			// No children are added here, so the schema div is rendered empty.
			var schemaContainer = new HtmlGenericControl("div")
			{
				ID = "schemaContainer"
			};
			schemaContainer.Attributes.Add("class", "editAdminSchemaContainer");
			Controls.Add(schemaContainer);

			#endregion
		}


		/// <summary>
		/// Takes the first GeognoSIS8Overlay among the default map's overlays; OfType skips other
		/// overlay types, and the null-conditional turns a null Overlays collection into a null
		/// result instead of an exception.
		/// </summary>
		private GeognoSIS8Overlay GetInitialGeognoSisOverlay()
		{
			if (m_initialOverlay == null)
			{
				MapConfiguration mapConfig = ConfigurationManager.GetMapConfiguration(
					ConfigurationManager.GetDefaultMapName());

				m_initialOverlay = mapConfig.Overlays?.OfType<GeognoSIS8Overlay>().FirstOrDefault();
			}
			return m_initialOverlay;
		}

		/// <inheritdoc/>
		public override string GetConfig()
		{
			// Same cached overlay that filled the SWD box, so the SWD and the layer settings come
			// from one overlay.
			GeognoSIS8Overlay initialGeognoSisOverlay = GetInitialGeognoSisOverlay();
			// Stays empty when no overlay exists, which leaves a trailing comma that is trimmed
			// below.
			var geognoCfg = "";
			if (initialGeognoSisOverlay != null)
			{
				// Keys are unquoted. Only the URL goes through GetJsonString; the layer id and the
				// button ID are inserted as they are. Only the first base URL is used, for example
				// geognoSISLayerId:5, geognoSISUrl:<json url>, openButton:editAdminOpenButton.
				geognoCfg = string.Format("geognoSISLayerId:{0}, geognoSISUrl:{1},openButton:{2}",
					initialGeognoSisOverlay.LayerId,
					GetJsonString(initialGeognoSisOverlay.BaseUrl[0].GetFullUrl()),
					m_openButton.ID);
			}


			// Five parts separated by commas; with an empty geognoCfg the result ends in a single
			// comma.
			String jsonString = String.Format("{0},{1},{2},{3},{4}",
				base.GetConfig(),
				GetMessagesJson(),
				GetDataTypeText(),
				GetSchemaUiText(),
				geognoCfg);

			// Removes exactly one trailing comma, so "a,b,c,d," becomes "a,b,c,d"; it only covers
			// the empty last part.
			if (jsonString.EndsWith(","))
			{
				jsonString = jsonString.Substring(0, jsonString.Length - 1);
			}
			return jsonString;
		}

		/// <summary>
		/// Each text is escaped for JavaScript before being passed to GetJsonString. Key names do
		/// not always match the properties: schemaPopulatedFailed comes from
		/// SchemaPopulationFailedText, getSchemaFailed from SchemaFailedText and updating from
		/// UpdatingText. Renaming on either side must keep this mapping.
		/// </summary>
		private string GetMessagesJson()
		{
			return String.Format("messages:{{ sessionFailed:{0}," +
				"overlaysFailed:{1}," +
				"overlayDetailsFailed:{2}, " +
				"schemaPopulatedFailed:{3}," +
				"getSchemaFailed:{4}," +
				"gettingSchemaText:{5}," +
				"loadingLayersText:{6}," +
				"creatingSchemaText:{7}," +
				"createSchemaFailed:{8}," +
				"updating:{9}," +
				"metadataFailed:{10} }}",
				GetJsonString(EscapeInvalidJavascriptChars(SessionFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(OverlaysFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(OverlayDetailsFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(SchemaPopulationFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(SchemaFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(GettingSchemaText)),
				GetJsonString(EscapeInvalidJavascriptChars(LoadingLayersText)),
				GetJsonString(EscapeInvalidJavascriptChars(CreatingSchemaText)),
				GetJsonString(EscapeInvalidJavascriptChars(CreateSchemaFailedText)),
				GetJsonString(EscapeInvalidJavascriptChars(UpdatingText)),
				GetJsonString(EscapeInvalidJavascriptChars(MetaDataFailedText)));
		}

		private string GetDataTypeText()
		{
			// Maps numeric data type codes, written as quoted keys, to localized labels. Adding a
			// type needs both a new placeholder in the format string and a matching argument, with
			// the indexes kept in order. The doubled braces produce literal braces around the
			// object.
			return String.Format("dataTypeText:{{ \"2\":{0}, \"3\":{1},\"4\":{2},\"5\":{3},\"6\":{4},\"7\":{5},\"8\":{6},\"11\":{7},\"14\":{8},\"16\":{9},\"17\":{10},\"18\":{11},\"19\":{12},\"20\":{13},\"21\":{14} }}",
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_2", "short integer (16 bit)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_3", "long integer (32 bit)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_4", "single (32 bit floating point)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_5", "double (64 bit floating point)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_6", "currency"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_7", "date"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_8", "string"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_11", "boolean (true / false)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_14", "decimal"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_16", "byte"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_17", "unsigned byte"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_18", "unsigned short integer"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_19", "unsigned long integer"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_20", "long long integer (64 bit)"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_DataType_21", "unsigned long long integer")))
				);
		}

		private string GetSchemaUiText()
		{
			// Labels for the schema editor, nested under uiText. Its dataTypeText key is a single
			// label, separate from the top-level dataTypeText object. descriptionText is filled
			// from the DisplayName resource, not a description resource.
			return String.Format("uiText:{{ schemaTitle:{0}, expressionText:{1},descriptionText:{2},dataTypeText:{3},mandatoryText:{4},update:{5},freeDataEntry:{6},label:{7},value:{8},values:{9},defaultValue:{10},addButton:{11}, noDefault:{12}, removeValue:{13} }}",
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_Title", "attribute"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_Expression", "expression"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_DisplayName", "display name"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_DataType", "data type"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_Mandatory", "mandatory attribute"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_Update", "update"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_FreeDataEntry", "free data entry"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaLabelText", "label"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValueText", "value"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaValuesText", "values"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaDefaultValueText", "default"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaAddButtonText", "add"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaNoDefaultText", "none"))),
				GetJsonString(EscapeInvalidJavascriptChars(Utilities.GetResourceString(RESOURCE_BASE, "Talbenor_WML_EditingExtender_Admin_SchemaUI_SchemaRemoveText", "remove"))));
		}



		/// <inheritdoc/>
		public override string GetJSObject()
		{
			// The open button's script comes before the base object's script in the returned text.
			return String.Format("{0}{1}",
				m_openButton.RenderJavascript(),
				base.GetJSObject());
		}

	}
}

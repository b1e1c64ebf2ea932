/*
 * Server-side dialog control for the map editing extension. It builds the dialog's markup, emits
 * its client scripts and passes display texts to those scripts as configuration. The string
 * properties are the dialog's texts: CreateChildControls puts some straight into labels, buttons
 * and the layer list, while GetConfig sends the rest, escaped and quoted, after the base
 * configuration. OnPreRender emits scripts only when the control is visible and licensed, using
 * separate files with debugging on and one bundled file otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talbenor.Web.UI;
using Talbenor.Web.UI.Common;
using Talbenor.Web.UI.Common.Util;
using System.Web.UI.HtmlControls;
using Talbenor.Web.UI.Controls.Dialog;
using Talbenor.WML.EditingExtender.Configuration.DataAccess;
using Talbenor.WML.EditingExtender.Configuration;

namespace Talbenor.WML.EditingExtender.Dialogs
{
    public class EditingDialog : DialogBase
    {
        /// <summary>
        /// Label text shown before the layer list. It is read in CreateChildControls, so like the
        /// other rendered texts it must be set before child controls are built.
        /// </summary>
        public string SelectEditableLayerText { get; set; }

        /// <summary>
        /// Text of the placeholder entry in the layer list, whose value is -1.
        /// </summary>
        public string NoLayerSelectedText { get; set; }

        /// <summary>
        /// Written into the edit section's title span as its inner HTML.
        /// </summary>
        public string EditTitleText { get; set; }

        public string CreateSectionText { get; set; }

        public string EditSectionText { get; set; }

        public string CreatePointText { get; set; }

        public string CreateLineText { get; set; }

        public string CreatePolygonText { get; set; }

        /// <summary>
        /// GetConfig sends this as addingFeatureMessage. The success and failure texts that follow
        /// go out as addingFeatureSuccessMessage and addingFeatureFailedMessage.
        /// </summary>
        public string AddingFeatureText { get; set; }

        public string AddFeatureSuccessText { get; set; }

        public string AddFeatureFailedText { get; set; }

        public string ErrorDialogTitleText { get; set; }

        /// <summary>
        /// Rendered as the label beside the select button. The tooltip text below serves as both
        /// the image's alternate text and its tooltip.
        /// </summary>
        public string SelectFeatureText { get; set; }

        public string SelectFeatureTooltipText { get; set; }

        /// <summary>
        /// The delete button uses the same split of label text and tooltip text as the select
        /// button.
        /// </summary>
        public string DeleteFeatureText { get; set; }

        public string DeleteFeatureTooltipText { get; set; }

        public string FindingFeaturesMessage { get; set; }

        public string UpdatingFeatureMessage { get; set; }

        public string UpdateFeatureSuccessMessage { get; set; }

        public string UpdateFeatureFailedMessage { get; set; }

        public string ConfirmDialogOkButtonText { get; set; }

        public string ConfirmDialogCancelButtonText { get; set; }

        public string ConfirmDialogTitleText { get; set; }

        public string ConfirmDialogText { get; set; }

        public string ConfirmDeleteDialogTitleText { get; set; }

        public string ConfirmDeleteDialogText { get; set; }

        public string ConfirmDeleteDialogOkButtonText { get; set; }

        public string ConfirmDeleteDialogCancelButtonText { get; set; }

        public string SelectFeatureDialogTitleText { get; set; }

        public string SelectFeatureDialogText { get; set; }

        public string SelectFeatureDialogSelectButtonText { get; set; }

        public string SelectFeatureDialogCancelButtonText { get; set; }

        public string NoFeaturesFoundText { get; set; }

        public string FeatureQueryErrorText { get; set; }

        public string DeletingFeatureMessage { get; set; }

        public string DeletingFeatureSuccessMessage { get; set; }

        public string DeletingFeatureFailedMessage { get; set; }

        /// <summary>
        /// Inner HTML of the edit attributes button. The save and title texts that follow go
        /// through GetConfig instead.
        /// </summary>
        public string EditAttributesButtonText { get; set; }

        public string EditAttributesDialogSaveButtonText { get; set; }

        public string EditAttributesDialogTitleText { get; set; }

        /// <summary>
        /// Passed to the client as dateFormat, escaped and quoted like the message texts.
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// The only numeric setting in the config; it is written unquoted as searchPixelRadius.
        /// </summary>
        public int PixelSearchRadius { get; set; }

        /// <summary>
        /// Label of the snapping check box; it is rendered, not sent in the config.
        /// </summary>
        public string AllowSnappingText { get; set; }

        /// <summary>
        /// Label of the displayAttributesCB check box, which starts checked.
        /// </summary>
        public string DisplayAttributesDialogText { get; set; }

        public string GettingLayerInfoText { get; set; }

        /// <summary>
        /// Goes out under the key getLayerDataFailedMessage, a name that does not match this
        /// property.
        /// </summary>
        public string LayerInfoFailedText { get; set; }

        /// <summary>
        /// Passes the dialog's fixed name to DialogBase.
        /// </summary>
        public EditingDialog()
            : base("Talbenor.UI.Extension.Dialogs.Editing.EditingDialog")
        { }

        /// <summary>
        /// Delegates to the base check with this dialog's fixed license string. OnPreRender calls
        /// this before emitting any script.
        /// </summary>
        public override bool IsLicenced()
        {
            return this.IsLicenced("GeognoSIS|Webmap|Add|EDT");
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The base pre-render runs first, ahead of the script emission below.
            base.OnPreRender(e);
            if (this.Visible && this.IsLicenced())
            {
                // With debugging on, five scripts are emitted one by one from their embedded
                // resources, in this order. Otherwise only the EditingMini.js resource is emitted.
                if (HttpContext.Current.IsDebuggingEnabled)
                {
                    this.EmitJavascriptFrom("QueryHelper.js", "Talbenor.Web.UI.Script.GeognoSIS.QueryHelper.js");
                    this.EmitJavascriptFrom("SelectItemDialog.js", "Talbenor.WML.EditingExtender.Resources.SelectItemDialog.js", this.GetType());
                    this.EmitJavascriptFrom("ConfirmDialog.js", "Talbenor.Web.UI.Controls.Dialog.Resources.ConfirmDialog.js");
                    this.EmitJavascriptFrom("Talbenor.UI.Extension.Dialogs.EditingDialog.js", "Talbenor.WML.EditingExtender.Dialogs.Resources.Talbenor.UI.Extension.Dialogs.EditingDialog.js", this.GetType());
                    this.EmitJavascriptFrom("Talbenor.UI.Extension.Dialogs.SchemaDialog.js", "Talbenor.WML.EditingExtender.Dialogs.Resources.Talbenor.UI.Extension.Dialogs.SchemaDialog.js", this.GetType());
                }
                else
                {
                    this.EmitJavascriptFrom("EditingMini.js", "Talbenor.WML.EditingExtender.Resources.EditingMini.js", this.GetType());
                }
            }
        }

        /// <summary>
        /// Appends the dialog's texts to the base configuration as key:value pairs, joined right
        /// after it with a comma. Placeholders run from {0} to {31}, and the arguments follow the
        /// same order. A new key needs its placeholder and its argument at matching positions; for
        /// example, PixelSearchRadius is argument 6 for searchPixelRadius:{6}.
        /// </summary>
        public override string GetConfig()
        {
            // Each text passes through EscapeInvalidJavascriptChars and then GetJsonString, the
            // same helper pair the configuration classes use. PixelSearchRadius is the only
            // argument written as is.
            return string.Format("{0},addingFeatureMessage:{1},addingFeatureSuccessMessage:{2},addingFeatureFailedMessage:{3}, errorDialogTitleText:{4}, findingFeaturesMessage:{5}, searchPixelRadius:{6}, updatingFeatureMessage:{7}, updateFeatureSuccessMessage:{8}, updateFeatureFailedMessage:{9}, confirmDialogCancelButtonText:{10}, confirmDialogOkButtonText:{11},confirmDialogTitleText:{12},confirmDialogText:{13}, confirmDeleteDialogCancelButtonText:{14}, confirmDeleteDialogOkButtonText:{15},confirmDeleteDialogTitleText:{16},confirmDeleteDialogText:{17}, selectFeatureDialogTitleText:{18},selectFeatureDialogText:{19}, noFeaturesFoundText:{20},featureQueryErrorText:{21}, deletingFeatureFailedMessage:{22},deletingFeatureMessage:{23},deletingFeatureSuccessMessage:{24}, selectFeatureDialogSelectButtonText:{25}, selectFeatureDialogCancelButtonText:{26},editAttributesDialogSaveButtonText:{27},editAttributesDialogTitleText:{28}, dateFormat:{29},gettingLayerInfoText:{30},getLayerDataFailedMessage:{31}",
                base.GetConfig(),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.AddingFeatureText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.AddFeatureSuccessText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.AddFeatureFailedText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ErrorDialogTitleText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.FindingFeaturesMessage)),
                this.PixelSearchRadius,
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.UpdatingFeatureMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.UpdateFeatureSuccessMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.UpdateFeatureFailedMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDialogCancelButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDialogOkButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDialogTitleText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDialogText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDeleteDialogCancelButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDeleteDialogOkButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDeleteDialogTitleText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.ConfirmDeleteDialogText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.SelectFeatureDialogTitleText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.SelectFeatureDialogText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.NoFeaturesFoundText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.FeatureQueryErrorText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.DeletingFeatureFailedMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.DeletingFeatureMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.DeletingFeatureSuccessMessage)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.SelectFeatureDialogSelectButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.SelectFeatureDialogCancelButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.EditAttributesDialogSaveButtonText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.EditAttributesDialogTitleText)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.DateFormat)),
                this.GetJsonString( this.EscapeInvalidJavascriptChars( this.GettingLayerInfoText)),
                this.GetJsonString(this.EscapeInvalidJavascriptChars( this.LayerInfoFailedText))
                );
        }

        /// <summary>
        /// Builds the dialog body in render order: first the layer selector, then one container
        /// holding the title bar, the create section, the edit section and the snapping option.
        /// Control texts are taken from the properties as they stand at this point.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Base children are added first, so they render ahead of the layer selector.
            base.CreateChildControls();

            //create the select layer combo box
            HtmlGenericControl selectLayerContainer = new HtmlGenericControl("div") { ID = "selectLayerContainer" };
            selectLayerContainer.Attributes.Add("class", "editingExtension_selectLayerContainer");
            // Added directly to the dialog rather than to the edit container, so the layer
            // selector stays outside the part that is shown or hidden.
            this.Controls.Add(selectLayerContainer);

            // AssociatedControlID ties this label to the control with ID selectLayerList, so that
            // ID and the list's ID must stay the same.
            Label selectLayerText = new Label()
            {
                Text = this.SelectEditableLayerText,
                CssClass = "editingExtension_selectLayerText",
                AssociatedControlID = "selectLayerList"
            };
            DropDownList selectLayerList = new DropDownList() { ID = "selectLayerList", CssClass = "editingExtension_selectLayer" };
            // Only the placeholder entry is added here, with value -1.
            selectLayerList.Items.Add(new ListItem(this.NoLayerSelectedText, "-1"));
            //add the controls to the flow containers and page.
            selectLayerContainer.Controls.Add(selectLayerText);
            selectLayerContainer.Controls.Add(selectLayerList);

            // initialise the container for those sections of the dialog that can be shown or hidden depending on the selected layer.
            HtmlGenericControl editingcontainer = new HtmlGenericControl("div") { ID = "editingExtension_editContainer" };
            editingcontainer.Attributes.Add("class", "editContainer");

            HtmlGenericControl editTitleContainer = new HtmlGenericControl("div") { ID = "editingExtension_editTitleContainer" };
            // The ui- classes are jQuery UI dialog title bar classes, so this section header is
            // styled like a dialog title.
            editTitleContainer.Attributes.Add("class", "ui-dialog-titlebar ui-widget-header ui-corner-all ui-helper-clearfix editingExtension_editTitleContainer");

            HtmlGenericControl editTitleText = new HtmlGenericControl("span") { ID = "editTitleText" };
            editTitleText.Attributes.Add("class", "ui-dialog-title editTitleText");
            editTitleText.InnerHtml = this.EditTitleText;
            editTitleContainer.Controls.Add(editTitleText);
            editingcontainer.Controls.Add(editTitleContainer);

            #region init create section
            // The create section holds its label, then an options row with the three geometry
            // choices, a spacer and the attributes check box.
            HtmlGenericControl createContainer = new HtmlGenericControl("div") { ID = "editingExtension_createContainer" };
            createContainer.Attributes.Add("class", "editingExtension_createContainer");

            Label createLabel = new Label()
            {
                ID = "createLabel",
                Text = this.CreateSectionText,
                CssClass = "editingExtension_createLabel"
            };
            createContainer.Controls.Add(createLabel);

            HtmlGenericControl createOptionContainer = new HtmlGenericControl("div") { ID = "createOptionsContainer" };
            createOptionContainer.Attributes.Add("class", "editingExtension_createOptionsContainer");

            HtmlGenericControl createPointOptionContainer = new HtmlGenericControl("div") { ID = "createPointOptionContainer" };
            createPointOptionContainer.Attributes.Add("class", "editingExtension_createOption editingExtension_createPointOptionContainer");
            // The three radio buttons share the group editing_component_create, so selecting one
            // clears the other two.
            RadioButton createPointButton = new RadioButton()
            {
                ID = "createPointButton",
                CssClass = "editingExtension_create_option editingExtension_pointOption",
                Text = this.CreatePointText,
                GroupName = "editing_component_create"
            };
            createPointOptionContainer.Controls.Add(createPointButton);

            HtmlGenericControl createLineOptionContainer = new HtmlGenericControl("div") { ID = "createLineOptionContainer" };
            createLineOptionContainer.Attributes.Add("class", "editingExtension_createOption editingExtension_createLineOptionContainer");

            RadioButton createLineButton = new RadioButton()
            {
                ID = "createLineButton",
                CssClass = "editingExtension_create_option editingExtension_lineOption",
                Text = this.CreateLineText,
                GroupName = "editing_component_create"
            };
            createLineOptionContainer.Controls.Add(createLineButton);

            HtmlGenericControl createPolygonOptionContainer = new HtmlGenericControl("div") { ID = "createPolygonOptionContainer" };
            createPolygonOptionContainer.Attributes.Add("class", "editingExtension_createOption editingExtension_createLineOptionContainer");

            RadioButton createPolygonButton = new RadioButton()
            {
                ID = "createPolygonButton",
                CssClass = "editingExtension_create_option editingExtension_polygonOption",
                Text = this.CreatePolygonText,
                GroupName = "editing_component_create"
            };
            createPolygonOptionContainer.Controls.Add(createPolygonButton);

            HtmlGenericControl spacer = new HtmlGenericControl("div");
            spacer.Attributes.Add("class", "spacer");

            // to get the spacing between the two sections
            HtmlGenericControl displayAttributeDialogContainer = new HtmlGenericControl("div") { ID = "displayAttributeDialogContainer" };
            displayAttributeDialogContainer.Attributes.Add("class", "editingExtension_displayAttributeDialogContainer");

            CheckBox displayAttributesCB = new CheckBox() { ID = "displayAttributesCB" };
            displayAttributesCB.Checked = true; // defaults to checked 
            displayAttributesCB.Text = this.DisplayAttributesDialogText;
            // TextAlign.Right places the label text after the box.
            displayAttributesCB.TextAlign = TextAlign.Right;
            displayAttributeDialogContainer.Controls.Add(displayAttributesCB);

            // These adds set the render order within the row: point, line, polygon, spacer, then
            // the attributes check box.
            createOptionContainer.Controls.Add(createPointOptionContainer);
            createOptionContainer.Controls.Add(createLineOptionContainer);
            createOptionContainer.Controls.Add(createPolygonOptionContainer);
            createOptionContainer.Controls.Add(spacer);
            createOptionContainer.Controls.Add(displayAttributeDialogContainer);
            createContainer.Controls.Add(createOptionContainer);
            #endregion

            #region init edit section

            // The edit section holds its label, an options row with select and delete, and the
            // attributes button below that row.
            HtmlGenericControl editFeatureContainer = new HtmlGenericControl("div") { ID = "editingExtension_editFeatureContainer" };
            editFeatureContainer.Attributes.Add("class", "editingExtension_editFeatureContainer");

            Label editLabel = new Label()
            {
                ID = "editLabel",
                Text = this.EditSectionText,
                CssClass = "editingExtension_editLabel"
            };
            editFeatureContainer.Controls.Add(editLabel);

            HtmlGenericControl editOptionContainer = new HtmlGenericControl("div") { ID = "editOptionsContainer" };
            editOptionContainer.Attributes.Add("class", "editingExtension_editOptionsContainer");

            HtmlGenericControl selectFeatureOptionContainer = new HtmlGenericControl("div") { ID = "selectFeatureOptionContainer" };
            selectFeatureOptionContainer.Attributes.Add("class", "editingExtension_editOption editingExtension_selectFeatureOptionContainer");

            // An ImageButton renders as an image input. Its image path is relative to the page.
            ImageButton selectFeatureButton = new ImageButton()
            {
                ID = "selectFeatureButton",
                ImageUrl = "img/drawingselect_40x40_02.png",
                AlternateText = this.SelectFeatureTooltipText,
                ToolTip = this.SelectFeatureTooltipText,
                CssClass ="editingExtension_edit_option editingExtension_selectOption"
            };

            Label selectLabel = new Label()
            {
                ID = "selectLabel",
                Text = this.SelectFeatureText,
                CssClass = "editingExtension_selectLabel"
            };

            selectFeatureOptionContainer.Controls.Add(selectFeatureButton);
            selectFeatureOptionContainer.Controls.Add(selectLabel);

            HtmlGenericControl deleteFeatureOptionContainer = new HtmlGenericControl("div") { ID = "deleteFeatureOptionContainer" };
            deleteFeatureOptionContainer.Attributes.Add("class", "editingExtension_editOption editingExtension_deleteFeatureOptionContainer");

            // Built like the select button, with its own image and the delete texts.
            ImageButton deleteFeatureButton = new ImageButton()
            {
                ID = "deleteFeatureButton",
                ImageUrl = "img/delete_40x40_02.png",
                CssClass = "editingExtension_edit_option editingExtension_deleteOption",
                AlternateText = this.DeleteFeatureTooltipText,
                ToolTip = this.DeleteFeatureTooltipText
            };

            Label deleteLabel = new Label()
            {
                ID = "deleteLabel",
                Text = this.DeleteFeatureText,
                CssClass = "editingExtension_deleteLabel"
            };

            deleteFeatureOptionContainer.Controls.Add(deleteFeatureButton);
            deleteFeatureOptionContainer.Controls.Add(deleteLabel);
            #endregion

            // The attributes button gets its own container, which is added to the edit section
            // after the options row.
            HtmlGenericControl editAttributesContainer = new HtmlGenericControl("div") { ID = "editAttributesContainer" };
            editAttributesContainer.Attributes.Add("class", "editAttributesContainer");

            // A plain HTML button element rather than a web control, so it has no server-side
            // click handler here.
            HtmlGenericControl editAttributesButton = new HtmlGenericControl("button") { ID = "editAttributesButton" };
            editAttributesButton.Attributes.Add("class", "editAttributesButton");
            editAttributesButton.InnerHtml = this.EditAttributesButtonText;

            editAttributesContainer.Controls.Add(editAttributesButton);

            // Select comes before delete in the options row.
            editOptionContainer.Controls.Add(selectFeatureOptionContainer);
            editOptionContainer.Controls.Add(deleteFeatureOptionContainer);
            editFeatureContainer.Controls.Add(editOptionContainer);
            editFeatureContainer.Controls.Add(editAttributesContainer);
            // The snapping option is a sibling of the create and edit sections inside the edit
            // container, not part of either section.
            HtmlGenericControl enableSnappingContainer = new HtmlGenericControl("div") { ID = "editingExtension_enableSnappingContainer" };
            enableSnappingContainer.Attributes.Add("class", "editingExtension_enableSnappingContainer");
            CheckBox allowSnappingCB = new CheckBox() { ID = "allowSnappingCB" };
            // Snapping starts switched on.
            allowSnappingCB.Checked = true;
            allowSnappingCB.Text = this.AllowSnappingText;
            allowSnappingCB.TextAlign = TextAlign.Right;
            enableSnappingContainer.Controls.Add(allowSnappingCB);
            //add the sections(blocks that can be hidden easily) to the main control
            editingcontainer.Controls.Add(createContainer);
            editingcontainer.Controls.Add(editFeatureContainer);
            editingcontainer.Controls.Add(enableSnappingContainer);
            // The edit container is added after the layer selector, so it renders below it.
            this.Controls.Add(editingcontainer);
        }
    }
}

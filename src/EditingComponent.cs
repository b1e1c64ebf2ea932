/*
 * Supplies the editing extender's menu entry and dialog to the host through the
 * IWMLExtenderComponent contract. The menu item and the dialog are each built on first access and
 * cached in a field, so later reads of the same property return the same instance. The two are
 * paired by identifiers: the menu item's DialogID equals the dialog's ID, and the dialog's
 * MenuItemID equals the menu item's ID. Every user-facing string comes from
 * Utilities.GetResourceString with a key under RESOURCE_BASE and an English default. The remaining
 * contract members return fixed values, and four of them are copied into the dialog when it is
 * built.
 */
using System;
using System.Collections.Generic;
using Talbenor.Web.UI.Controls.Menu;
using Talbenor.Web.UI.Controls.Dialog;
using Talbenor.Web.UI.Interfaces;
using Talbenor.Web.UI.Controls;
using Talbenor.Web.UI.OpenLayers;
using Talbenor.Web.UI.Common.Util;

namespace Talbenor.WML.EditingExtender
{
    /// <summary>
    /// Besides the extender contract it implements INamingContainer, the ASP.NET marker interface
    /// for a naming scope for control IDs.
    /// </summary>
    public class EditingComponent : IWMLExtenderComponent, System.Web.UI.INamingContainer
    {
        /// <summary>
        /// Passed as the first argument of every GetResourceString call here; the second argument
        /// is the resource key and the third an English default text.
        /// </summary>
        const string RESOURCE_BASE = "Talbenor.WML.EditingExtender.Resources";

        /// <summary>
        /// Cached dialog. It stays null until ControlDialog is first read and is then reused for
        /// the life of this component instance.
        /// </summary>
        Talbenor.WML.EditingExtender.Dialogs.EditingDialog m_dialog = null;
        /// <summary>
        /// Cached menu item. It is filled by the first read of ControlMenuItem and reused
        /// afterwards.
        /// </summary>
        MenuItem m_menuItem = null;

        #region IWMLExtenderComponent Members
        public MenuItem ControlMenuItem
        {
            get
            {
                // The null check makes the construction and its resource lookup happen once per
                // component instance, not on every read.
                if (this.m_menuItem == null)
                {
                    // ID and DialogID must stay equal to the dialog's MenuItemID and ID set in
                    // ControlDialog. Changing one side alone breaks the link between the menu
                    // entry and the dialog it names.
                    this.m_menuItem = new MenuItem
                    {
                        ID = "EditingComponentMenuItem",
                        DialogID = "EditingComponentDialog",
                        Text = Utilities.GetResourceString(
                          RESOURCE_BASE
                        , @"Talbenor_WML_EditingExtender_Dialog_Menu_Text"
                        , @"Editing")
                    };
                }
                // Every read after the first returns this same object, so changes a caller makes
                // to it persist.
                return this.m_menuItem;
            }
        }
        /// <summary>
        /// Builds one dialog whose captions, titles, button labels and progress, success and
        /// failure messages all come from resources. Its layout values and identifiers are copied
        /// from this component's own properties.
        /// </summary>
        public DialogBase ControlDialog
        {
            get
            {
                // As with the menu item, this runs once. The many resource lookups below are
                // therefore paid only on the first read.
                if (this.m_dialog == null)
                {
                    // MapId and DialogControllerID are read from this component, and both return
                    // null, so the dialog is built with null for them. MenuId and FooterId
                    // likewise give "menu" and "sortable". The dialog starts with the "hidden" CSS
                    // class, the small width preset and a height factor of 1.0. DateFormat is read
                    // from resources like the texts, so a different resource set can change the
                    // date pattern as well as the wording.
                    this.m_dialog = new Talbenor.WML.EditingExtender.Dialogs.EditingDialog
                    {
                        ID = "EditingComponentDialog",
                        MenuItemID = @"EditingComponentMenuItem",
                        DisplayAttributesDialogText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Display_Attributes_Text", @"Display attributes dialog after creation"),
                        AllowSnappingText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Allow_Snapping_Text", @"Enable snapping"),
                        DateFormat = Utilities.GetResourceString(
                            RESOURCE_BASE
                            , @"Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Date_Format"
                            , @"dd/mm/yy"),
                        EditAttributesDialogTitleText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Title_Text"
                            , @"Edit attributes"),
                        EditAttributesDialogSaveButtonText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Edit_Attributes_Dialog_Save_Button_Text"
                            , @"Save"),
                        EditAttributesButtonText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Edit_Attributes_Button_Text"
                            , @"Edit attributes"),
                        DeletingFeatureSuccessMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Delete_Feature_Success_Text", @"Feature deleted successfully"),
                        DeletingFeatureMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Deleting_Feature_Text", @"Deleting feature"),
                        DeletingFeatureFailedMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Delete_Feature_Error_Text", @"An error occured deleting feature"),
                        FeatureQueryErrorText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Feature_Query_Error_Text", @"An error occured searching for features"),
                        NoFeaturesFoundText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_No_Features_Found_Text", @"No features found"),

                        SelectFeatureDialogTitleText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Dialog_Title_Text", @"Select"),
                        SelectFeatureDialogText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Dialog_Text", @"Select a feature"),
                        SelectFeatureDialogSelectButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Dialog_Select_Button_Text", @"Select"),
                        SelectFeatureDialogCancelButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Dialog_Cancel_Button_Text", @"Cancel"),

                        ConfirmDeleteDialogTitleText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Title_Text", @"Delete feature"),
                        ConfirmDeleteDialogText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Text", @"Are you sure you want to delete this feature?"),
                        ConfirmDeleteDialogOkButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_OK_Button_Text", @"Yes"),
                        ConfirmDeleteDialogCancelButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Delete_Dialog_Cancel_Button_Text", @"No"),
                        
                        ConfirmDialogTitleText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Dialog_Title_Text", @"Confirm Edit"),
                        ConfirmDialogText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Dialog_Text", @"Confirm Edit"),
                        ConfirmDialogOkButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Dialog_OK_Button_Text", @"Confirm"),
                        ConfirmDialogCancelButtonText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Confirm_Dialog_Cancel_Button_Text", @"Discard"),

                        UpdatingFeatureMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Updating_Feature_Text", @"Updating feature"),
                        UpdateFeatureFailedMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Update_Feature_Failed_Text", @"Failed to update feature"),
                        UpdateFeatureSuccessMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Update_Feature_Success_Text", @"Feature updated successfully"),
                        FindingFeaturesMessage = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Finding_Features_Text", @"Finding features"),
                        SelectFeatureText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Text", @"Select"),
                        SelectFeatureTooltipText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Select_Feature_Tooltip_Text", @"Select feature"),
                        DeleteFeatureText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Delete_Feature_Text", @"Delete"),
                        DeleteFeatureTooltipText = Utilities.GetResourceString(RESOURCE_BASE, @"Talbenor_WML_EditingExtender_Delete_Feature_Tooltip_Text", @"Delete feature"),
                        ErrorDialogTitleText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_ErrorDialog_Title_Text",
                            @"Error"),
                        AddFeatureFailedText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_AddFeatureFailed_Text",
                            @"Failed to create feature"),
                        AddFeatureSuccessText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_AddFeatureSuccess_Text",
                            @"Feature added successfully"),
                        AddingFeatureText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_AddingFeature_Text",
                            @"Adding Feature"),
                        CreateLineText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Create_Line_Text",
                            @"Line"),
                        CreatePointText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Create_Point_Text",
                            @"Point"),
                        CreatePolygonText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Create_Polygon_Text",
                            @"Polygon"),
                        CreateSectionText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Create_Section_Text",
                            @"Create"),
                        EditSectionText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Edit_Section_Text",
                            @"Edit"),
                        EditTitleText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Edit_Title_Text",
                            @"Edit"),
                        TitleText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Dialog_Title",
                            @"Editing"),
                        SelectEditableLayerText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Dialog_Select_Editable_Layer",
                            @"Select layer to edit"),
                        NoLayerSelectedText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Dialog_No_Layer_Selected",
                            @"Select Layer"),
                        MapId = this.MapId,
                        DialogWidth = DialogWidthEnum.Preset_Small,
                        CssClass = @"hidden",
                        DialogControllerID = this.DialogControllerID,
                        MenuId = this.MenuId,
                        FooterId = this.FooterId,
                        DialogHeightFactor = 1.0d,
                        GettingLayerInfoText = Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Dialog_Getting_Schema_Metadata",
                            @"getting schema metadata"),
                        LayerInfoFailedText =  Utilities.GetResourceString(
                            RESOURCE_BASE,
                            @"Talbenor_WML_EditingExtender_Dialog_Failed_To_Get_Schema_Metadata",
                            @"failed to get schema metadata")
                    };
                }
                // Later reads skip the initializer above and hand back the cached dialog.
                return this.m_dialog;
            }
        }
        /// <summary>
        /// The component contributes no toolbar button; null is returned in place of one.
        /// </summary>
        public ButtonBase ToolStripButton
        {
            get { return null; }
        }
        /// <summary>
        /// No OpenLayers map control is contributed; null is returned in place of one.
        /// </summary>
        public OLControlBase MapControl
        {
            get { return null; }
        }
        /// <summary>
        /// Constant false, so the component does not report itself as an admin control.
        /// </summary>
        public bool IsAdminControl
        {
            get { return false; }
        }
        /// <summary>
        /// Constant true whatever the current request or user, since no check is made here.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Null. This is the value the dialog receives as its DialogControllerID when ControlDialog
        /// builds it.
        /// </summary>
        public string DialogControllerID
        {
            get { return null; }
        }
        /// <summary>
        /// Null as well, and copied into the dialog as its MapId.
        /// </summary>
        public string MapId
        {
            get { return null; }
        }
        /// <summary>
        /// Fixed identifier copied into the dialog's FooterId when the dialog is built.
        /// </summary>
        public string FooterId
        {
            get { return "sortable"; }
        }
        /// <summary>
        /// Fixed identifier copied into the dialog's MenuId when the dialog is built.
        /// </summary>
        public string MenuId
        {
            get { return "menu"; }
        }
        /// <summary>
        /// No script URLs are registered. Null is returned, not an empty dictionary.
        /// </summary>
        public Dictionary<string, Type> WebScriptUrls
        {
            get { return null; }
        }
        /// <summary>
        /// Unlike the menu item and dialog, this text is not cached. It is looked up again on every
        /// read, with "Edit Add-In" as the default.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                return Utilities.GetResourceString(
                    RESOURCE_BASE
                    , @"Talbenor_WML_EditingExtender_FriendlyName"
                    , "Edit Add-In");
            }
        }
        #endregion
    }


}

/*
 * Data classes for an editable layer, its schema columns and each column's allowed values, filled
 * from EditingConfiguration rows and written out as JavaScript object literals.
 * EditableLayer.GetJson embeds each column's GetJson, which in turn embeds each value's GetJson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talbenor.WML.EditingExtender.Configuration.DataAccess;
using Talbenor.Web.UI.Common.Util;

namespace Talbenor.WML.EditingExtender.Configuration
{
    public class EditableLayer
    {
        public Guid Id { get; set; }

        public int GeognosisOverlayId { get; set; }

        public string OverlayName { get; set; }

        public IEnumerable<SchemaColumn> SchemaColumns { get; set; }

        public EditableLayer()
        {

        }

        /// <summary>
        /// Copies only the identifying fields; SchemaColumns stays null until the caller sets it.
        /// </summary>
        public EditableLayer(EditingConfiguration.EditableLayerRow layerRow)
        {
            this.Id = layerRow.ID;
            this.GeognosisOverlayId = layerRow.GeognoSIS8OverlaysID;
            this.OverlayName = layerRow.OverlayName;
        }

        /// <summary>
        /// Keys are unquoted and the Id is single-quoted, so the output is a JavaScript object
        /// literal rather than strict JSON.
        /// </summary>
        public string GetJson()
        {
            StringBuilder sb = new StringBuilder();

            if (this.SchemaColumns != null)
            {
                sb.Append("[");

                foreach (var column in this.SchemaColumns)
                {
                    sb.AppendFormat("{0},", column.GetJson());
                }

                // Drops the trailing comma, so that [a,b, becomes [a,b. With an empty sequence the
                // last character is the opening bracket, nothing is removed, and the result is [].
                if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);

                sb.Append("]");
            }

            // A null SchemaColumns leaves the builder empty and writes SchemaColumns:null, which
            // differs from an empty [].
            return string.Format("{{ Id:'{0}',GeognosisOverlayId:{1}, OverlayName:{2},SchemaColumns:{3} }}", this.Id.ToString(), this.GeognosisOverlayId,
                        Utilities.GetJsonString(Utilities.EscapeInvalidJavascriptChars(this.OverlayName)), sb.Length > 0 ? sb.ToString() : "null");
        }
    }

    public class SchemaColumn
    {
        public Guid Id { get; set; }

        public bool IsMandatory { get; set; }

        public bool IsFreeDataEntry { get; set; }

        public String DisplayName { get; set; }

        public IEnumerable<SchemaColumnValue> Values { get; set; }


        public SchemaColumn()
        {

        }

        /// <summary>
        /// Copies only the scalar fields; Values is filled separately by
        /// ConfigurationManager.GetLayerInfo.
        /// </summary>
        public SchemaColumn(EditingConfiguration.SchemaColumnRow schemaRow)
        {
            this.Id = schemaRow.ID;
            this.IsMandatory = schemaRow.IsMandatory;
            this.IsFreeDataEntry = schemaRow.IsFreeDataEntry;
            this.DisplayName = schemaRow.DisplayName;
        }

        public string GetJson()
        {
            StringBuilder sb = new StringBuilder();

            if (this.Values != null)
            {
                sb.Append("[");

                foreach (var value in this.Values)
                {
                    sb.AppendFormat("{0},", value.GetJson());
                }

                if (sb[sb.Length - 1] == ',') sb.Remove(sb.Length - 1, 1);

                sb.Append("]");
            }

            // Booleans print as True or False, so they are lowercased to give true and false.
            // Values follows the same null-versus-[] rule as the layer's SchemaColumns.
            return string.Format("{{ Id:'{0}',DisplayName:{1}, IsMandatory:{2},IsFreeDataEntry:{3},Values:{4} }}", this.Id.ToString(),
                        Utilities.GetJsonString(Utilities.EscapeInvalidJavascriptChars(this.DisplayName)), this.IsMandatory.ToString().ToLower(), this.IsFreeDataEntry.ToString().ToLower(), sb.Length > 0 ? sb.ToString() : "null");
        }
    }

    public class SchemaColumnValue
    {
        public Guid Id { get; set; }

        public string Value { get; set; }

        public int Index { get; set; }

        public string Label { get; set; }

        public bool IsDefault { get; set; }

        public SchemaColumnValue()
        {

        }

        public SchemaColumnValue(EditingConfiguration.SchemaColumnValueRow valueRow)
        {
            this.Id = valueRow.ID;
            this.Value = valueRow.Value;
            this.Index = valueRow.Index;
            this.Label = valueRow.Label;
            this.IsDefault = valueRow.IsDefault;
        }

        public string GetJson()
        {
            // Index is written as a bare number. Value and Label go through the same escaping and
            // quoting helpers as the other strings.
            return string.Format("{{ Id:'{0}',Value:{1},Index:{2},Label:{3},IsDefault:{4} }}", this.Id.ToString(),
                           Utilities.GetJsonString(Utilities.EscapeInvalidJavascriptChars(this.Value)), this.Index, Utilities.GetJsonString(Utilities.EscapeInvalidJavascriptChars(this.Label)), this.IsDefault.ToString().ToLower());
        }
    }
}

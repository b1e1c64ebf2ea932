/*
 * Holds the editing configuration in memory as a DataSet of three tables: layers, their schema
 * columns and each column's values, linked parent to child by Guid keys. The constructor builds
 * the tables and then the two relations. The nested table classes add their columns and create
 * typed rows. Each row class reads its fields and walks down a relation to its child rows. Nothing
 * here loads or saves data: callers fill the tables, and a row's child lookup works only once rows
 * sit in this DataSet's tables.
 */
namespace Talbenor.WML.EditingExtender.Configuration.DataAccess
{
    #region Using

    using System;
    using System.Data;

    #endregion

    /// <summary>
    /// Typed DataSet of the editing configuration database: the editable layers, their schema
    /// columns and the columns' values, with the relations that lead from a row to its children.
    /// </summary>
    public class EditingConfiguration : DataSet
    {
        /// <summary>
        /// Relation names. The constructor registers the relations under them and the row classes
        /// look child rows up by the same strings, so both must stay in step.
        /// </summary>
        private const string LAYER_COLUMNS = "EditableLayer_SchemaColumn";
        private const string COLUMN_VALUES = "SchemaColumn_SchemaColumnValue";

        public EditingConfiguration()
        {
            EditableLayer = new EditableLayerDataTable();
            SchemaColumn = new SchemaColumnDataTable();
            SchemaColumnValue = new SchemaColumnValueDataTable();
            // The tables have to be in the DataSet before the relations below are added, since a
            // relation can only join columns of tables in the same DataSet.
            Tables.Add(EditableLayer);
            Tables.Add(SchemaColumn);
            Tables.Add(SchemaColumnValue);
            // Passing false creates no unique or foreign key constraints. IDs are not checked for
            // uniqueness, and a column row whose EditableOverlayID matches no layer is accepted
            // and is simply no layer's child.
            Relations.Add(LAYER_COLUMNS, EditableLayer.Columns["ID"], SchemaColumn.Columns["EditableOverlayID"], false);
            Relations.Add(COLUMN_VALUES, SchemaColumn.Columns["ID"], SchemaColumnValue.Columns["SchemaColumnID"], false);
        }

        public EditableLayerDataTable EditableLayer { get; }

        public SchemaColumnDataTable SchemaColumn { get; }

        public SchemaColumnValueDataTable SchemaColumnValue { get; }

        /// <summary>
        /// A table whose rows are of type TRow.
        /// </summary>
        public abstract class TypedDataTable<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Every table starts with a Guid ID column, which both relations use as their parent
            /// key.
            /// </summary>
            protected TypedDataTable(string tableName) : base(tableName)
            {
                Columns.Add("ID", typeof(Guid));
            }

            /// <summary>
            /// The cast holds because each subclass's NewRowFromBuilder creates TRow rows; an index
            /// outside 0 to Count - 1 throws just as Rows[index] does.
            /// </summary>
            public TRow this[int index] => (TRow)Rows[index];

            public int Count => Rows.Count;

            /// <summary>
            /// Makes the DataTable build its row arrays, such as those GetChildRows returns, as
            /// TRow arrays, which is what lets the row classes cast child arrays to their typed
            /// array types.
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);
        }

        /// <summary>
        /// The EditableLayer table.
        /// </summary>
        public class EditableLayerDataTable : TypedDataTable<EditableLayerRow>
        {
            public EditableLayerDataTable() : base("EditableLayer")
            {
                Columns.Add("GeognoSIS8OverlaysID", typeof(int));
                Columns.Add("OverlayName", typeof(string));
            }

            /// <summary>
            /// Makes NewRow and filled rows come out as EditableLayerRow, so the indexer's cast
            /// succeeds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new EditableLayerRow(builder);
        }

        /// <summary>
        /// The SchemaColumn table.
        /// </summary>
        public class SchemaColumnDataTable : TypedDataTable<SchemaColumnRow>
        {
            public SchemaColumnDataTable() : base("SchemaColumn")
            {
                // Child key of the layer relation: it holds the ID of a layer row.
                Columns.Add("EditableOverlayID", typeof(Guid));
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("IsMandatory", typeof(bool));
                Columns.Add("IsFreeDataEntry", typeof(bool));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SchemaColumnRow(builder);
        }

        /// <summary>
        /// The SchemaColumnValue table, filled from the SchemaColumnValues table of the database.
        /// </summary>
        public class SchemaColumnValueDataTable : TypedDataTable<SchemaColumnValueRow>
        {
            public SchemaColumnValueDataTable() : base("SchemaColumnValue")
            {
                // Child key of the column relation: it holds the ID of a schema column row.
                Columns.Add("SchemaColumnID", typeof(Guid));
                Columns.Add("Value", typeof(string));
                Columns.Add("Label", typeof(string));
                Columns.Add("Index", typeof(int));
                Columns.Add("IsDefault", typeof(bool));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SchemaColumnValueRow(builder);
        }

        /// <summary>
        /// A row of the EditableLayer table.
        /// </summary>
        public class EditableLayerRow : DataRow
        {
            internal EditableLayerRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The value-type accessors throw an InvalidCastException when the field is DBNull,
            /// while the string accessors return null for it.
            /// </summary>
            public Guid ID => (Guid)this["ID"];

            public int GeognoSIS8OverlaysID => (int)this["GeognoSIS8OverlaysID"];

            public string OverlayName => this["OverlayName"] as string;

            /// <summary>
            /// Returns the column rows whose EditableOverlayID equals this row's ID, or an empty
            /// array when there are none.
            /// </summary>
            public SchemaColumnRow[] GetSchemaColumnRows() => (SchemaColumnRow[])GetChildRows(LAYER_COLUMNS);
        }

        /// <summary>
        /// A row of the SchemaColumn table.
        /// </summary>
        public class SchemaColumnRow : DataRow
        {
            internal SchemaColumnRow(DataRowBuilder builder) : base(builder)
            {
            }

            public Guid ID => (Guid)this["ID"];

            public string DisplayName => this["DisplayName"] as string;

            public bool IsMandatory => (bool)this["IsMandatory"];

            public bool IsFreeDataEntry => (bool)this["IsFreeDataEntry"];

            /// <summary>
            /// Returns the value rows whose SchemaColumnID equals this row's ID, in table order
            /// rather than by Index.
            /// </summary>
            public SchemaColumnValueRow[] GetSchemaColumnValueRows() => (SchemaColumnValueRow[])GetChildRows(COLUMN_VALUES);
        }

        /// <summary>
        /// A row of the SchemaColumnValue table.
        /// </summary>
        public class SchemaColumnValueRow : DataRow
        {
            internal SchemaColumnValueRow(DataRowBuilder builder) : base(builder)
            {
            }

            public Guid ID => (Guid)this["ID"];

            public string Value => this["Value"] as string;

            public int Index => (int)this["Index"];

            public string Label => this["Label"] as string;

            public bool IsDefault => (bool)this["IsDefault"];
        }
    }
}

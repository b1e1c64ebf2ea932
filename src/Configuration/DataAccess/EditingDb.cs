/*
 * EditingDb reads and writes an editing configuration kept in three tables: EditableLayer,
 * SchemaColumn and SchemaColumnValues. Reads fill the typed tables of a new EditingConfiguration.
 * Writes run on one connection opened per call, inside a transaction that is committed at the end
 * or rolled back and rethrown, wrapped, on failure. Every query gets its placeholders from
 * GetDBParameterString and its values from GetParameter, keyed by the same name and the configured
 * provider. Rows inserted here get fresh Guids, which are written back onto the caller's objects
 * so the caller can see the stored ids.
 */
namespace Talbenor.WML.EditingExtender.Configuration.DataAccess
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;

    using Talbenor.DataAccess;

    #endregion

    /// <summary>
    /// Builds on DbDatabase, whose connection, parameter and query helpers are the only route to
    /// the database.
    /// </summary>
    public class EditingDb : DbDatabase
    {
        #region Properties

        /// <summary>
        /// Read once from configuration, then passed to every connection and query helper call.
        /// </summary>
        public string ConnectionString { get; }
        /// <summary>
        /// Provider name from the same configuration entry; it decides the placeholder syntax and
        /// parameter type for each query.
        /// </summary>
        public string Provider { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The "EditingConfigurationDatabase" entry must exist; otherwise the indexer returns null
        /// and reading its ConnectionString throws, so the object cannot be built.
        /// </summary>
        public EditingDb()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["EditingConfigurationDatabase"];
            ConnectionString = setting.ConnectionString;
            Provider = setting.ProviderName;
        }

        #endregion

        /// <summary>
        /// Loads in three steps, each running only if the step before returned rows, so the result
        /// may hold empty tables. There is no catch, so exceptions reach the caller unwrapped, but
        /// the finally still closes the connection.
        /// </summary>
        public EditingConfiguration GetEditableLayer(int geognoSis8OverlayId, string overlayName)
        {
            DbConnection conn = null;
            EditingConfiguration result;

            try
            {
                conn = GetDbConnection(ConnectionString, Provider);
                result = new EditingConfiguration();

                // A layer matches only when both the overlay id and the overlay name match.
                string query = $"SELECT * FROM EditableLayer WHERE GeognoSIS8OverlaysID={GetDBParameterString("OverlayID", Provider)} AND OverlayName={GetDBParameterString("OverlayName", Provider)}";

                IDataParameter[] parameter = { GetParameter("OverlayID", geognoSis8OverlayId, Provider), GetParameter("OverlayName", overlayName, Provider) };

                conn.Open();

                RunQuery(conn, ConnectionString, query, parameter, result.EditableLayer, Provider);

                if (result.EditableLayer.Rows.Count > 0)
                {
                    query = $"SELECT * FROM SchemaColumn WHERE EditableOverlayID IN (SELECT ID FROM EditableLayer WHERE ID={GetDBParameterString("LayerID", Provider)} )";
                    // Only the first matching layer row is used, so if several rows match, the
                    // columns of the others are not loaded.
                    parameter = new[] { GetParameter("LayerID", result.EditableLayer[0].ID, Provider) };
                    RunQuery(conn, ConnectionString, query, parameter, result.SchemaColumn, Provider);

                    if (result.SchemaColumn.Rows.Count > 0)
                    {
                        // The parameter array from the previous step is reused because this query
                        // uses the same "LayerID" placeholder. ORDER BY [Index] returns the values
                        // in their stored order.
                        query = $"SELECT * FROM SchemaColumnValues WHERE SchemaColumnID IN (SELECT sc.ID FROM EditableLayer el, SchemaColumn sc WHERE el.ID = sc.EditableOverlayID AND el.ID = {GetDBParameterString("LayerID", Provider)}) ORDER BY [Index] ASC";
                        RunQuery(conn, ConnectionString, query, parameter, result.SchemaColumnValue, Provider);
                    }
                }
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only for a layer whose Id is still Guid.Empty; a layer that already has an id is
        /// left untouched, without any error.
        /// </summary>
        public void CreateEditableLayer(EditableLayer layer)
        {
            if (layer.Id == Guid.Empty)
            {
                DbConnection conn = null;
                DbTransaction transaction = null;

                try
                {
                    // The new id is set on the caller's object before the insert, so the column
                    // inserts below can point at it.
                    layer.Id = Guid.NewGuid();

                    string editableLayerQuery = $"INSERT INTO EditableLayer (ID,GeognoSIS8OverlaysID,OverlayName) VALUES ({GetDBParameterString("ID", Provider)},{GetDBParameterString("GeognoSIS8OverlayID", Provider)},{GetDBParameterString("OverlayName", Provider)});";
                    var editableLayerparameter = new[] { GetParameter("ID", layer.Id, Provider), GetParameter("GeognoSIS8OverlayID", layer.GeognosisOverlayId,Provider), GetParameter("OverlayName", layer.OverlayName, Provider) };

                    conn = GetDbConnection(ConnectionString, Provider);
                    conn.Open();

                    transaction = conn.BeginTransaction();

                    RunQuery(conn, editableLayerQuery, editableLayerparameter, out int _, Provider);

                    // InsertColumn writes each column together with its value rows, all on this
                    // same connection.
                    if (layer.SchemaColumns != null && layer.SchemaColumns.Any())
                    {
                        foreach (SchemaColumn column in layer.SchemaColumns)
                        {
                            InsertColumn(conn, column, layer.Id);
                        }
                    }

                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction?.Rollback();
                    // Every failure is rethrown wrapped in a general Exception, with the real
                    // cause kept as the inner exception.
                    throw new Exception("CreateEditableLayer failed", e);
                }
                finally
                {
                    if (conn != null && conn.State == ConnectionState.Open)
                        conn.Close();
                }
            }
        }

        /// <summary>
        /// Updates the two flags of the column, then brings its stored values in line with
        /// column.Values. It returns the same object, with ids now set on any new values.
        /// </summary>
        public SchemaColumn UpdateColumn(SchemaColumn column)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = GetDbConnection(ConnectionString, Provider);

                string query = $"UPDATE SchemaColumn SET IsMandatory={GetDBParameterString("Mandatory", Provider)}, IsFreeDataEntry={GetDBParameterString("FreeData", Provider)} WHERE ID={GetDBParameterString("ID", Provider)}";

                IDataParameter[] parameter = { GetParameter("Mandatory", column.IsMandatory, Provider), GetParameter("FreeData", column.IsFreeDataEntry, Provider), GetParameter("ID", column.Id, Provider) };

                conn.Open();

                transaction = conn.BeginTransaction();

                RunQuery(conn, query, parameter, out int _, Provider);

                // A free-data-entry column keeps no list of choices, so all of its stored values
                // are deleted.
                if (column.IsFreeDataEntry)
                {
                    query = $"DELETE FROM SchemaColumnValues WHERE SchemaColumnID={GetDBParameterString("ID", Provider)}";
                    RunQuery(conn, query, new[] { GetParameter("ID", column.Id, Provider) }, out int _, Provider);
                }
                else
                {
                    // This one parameter object is used by every insert and again by the final
                    // delete.
                    var schemaColumnIdParameter = GetParameter("SchemaColumnID", column.Id, Provider);

                    //Insert query for values
                    var insertValueQuery = $"INSERT INTO SchemaColumnValues (ID, SchemaColumnID, Value, Label, [Index],[IsDefault]) VALUES({GetDBParameterString("ID", Provider)},{GetDBParameterString("SchemaColumnID", Provider)},{GetDBParameterString("Value", Provider)},{GetDBParameterString("Label", Provider)},{GetDBParameterString("Index", Provider)},{GetDBParameterString("IsDefault", Provider)})";

                    // keep a record of relevant IDs for the delete step
                    var inClauseParameters = new List<IDataParameter>();
                    var inClauseIdBuilder = new StringBuilder();

                    //Update query for values
                    var updateValueQuery = $"UPDATE SchemaColumnValues SET Value={GetDBParameterString("Value", Provider)}, Label={GetDBParameterString("Label", Provider)}, [Index] = {GetDBParameterString("Index", Provider)}, [IsDefault]={GetDBParameterString("IsDefault", Provider)} WHERE ID={GetDBParameterString("ID", Provider)}";

                    // The counter gives each kept id its own placeholder name. Three values give
                    // inClause0, inClause1 and inClause2, and the list then reads "p0,p1,p2," in
                    // the provider's syntax before the trailing comma is removed.
                    var i = 0;
                    foreach (var value in column.Values)
                    {
                        // A value with Guid.Empty is treated as new and inserted with a fresh id;
                        // any other value is treated as existing and updated by its id.
                        if (value.Id == Guid.Empty)
                        {
                            value.Id = Guid.NewGuid();
                            parameter = new[] { GetParameter("ID", value.Id, Provider), schemaColumnIdParameter, GetParameter("Value", value.Value, Provider), GetParameter("Label", value.Label, Provider), GetParameter("Index", value.Index,Provider), GetParameter("IsDefault", value.IsDefault, Provider) };

                            RunQuery(conn, insertValueQuery, parameter, out int _, Provider);
                        }
                        else
                        {
                            parameter = new[] { GetParameter("Value", value.Value, Provider), GetParameter("Label", value.Label, Provider), GetParameter("Index", value.Index, Provider), GetParameter("ID", value.Id, Provider), GetParameter("IsDefault", value.IsDefault, Provider) };

                            RunQuery(conn, updateValueQuery, parameter, out int _, Provider);
                        }

                        // New and existing values alike go into the keep list, so the delete below
                        // removes only stored values that are no longer in column.Values.
                        inClauseParameters.Add(GetParameter($"inClause{i}", value.Id, Provider));
                        inClauseIdBuilder.AppendFormat("{0},", GetDBParameterString($"inClause{i}", Provider));
                        i++;
                    }

                    // When column.Values is empty, the builder stays empty and no delete runs, so
                    // the existing stored values are kept.
                    if (inClauseIdBuilder.Length > 0)
                    {
                        // Removes the separator added after the last id, turning "a,b,c," into
                        // "a,b,c".
                        if (inClauseIdBuilder[inClauseIdBuilder.Length - 1] == ',')
                            inClauseIdBuilder.Remove(inClauseIdBuilder.Length - 1, 1);

                        //DeleteValueQuery
                        query = $"DELETE FROM SchemaColumnValues WHERE SchemaColumnID={GetDBParameterString("SchemaColumnID", Provider)} AND ID NOT IN({inClauseIdBuilder})";

                        // The column-id parameter is added after the list parameters; it fills the
                        // SchemaColumnID placeholder of the delete query.
                        inClauseParameters.Add(schemaColumnIdParameter);
                        RunQuery(conn, query, inClauseParameters.ToArray(), out int _, Provider);
                    }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                if (transaction != null) transaction.Rollback();
                throw new Exception("Update column Failed", e);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return column;
        }

        /// <summary>
        /// Joins the column to its layer and returns that layer row, or null when the column id is
        /// not found. Only the three selected fields are filled in.
        /// </summary>
        public EditingConfiguration.EditableLayerRow GetLayerForColumn(SchemaColumn column)
        {
            DbConnection conn = null;
            EditingConfiguration.EditableLayerRow result = null;

            try
            {                 
                conn = GetDbConnection(ConnectionString, Provider);

                string query = $"SELECT el.GeognoSIS8OverlaysID, el.OverlayName, el.ID FROM SchemaColumn sc, EditableLayer el WHERE sc.EditableOverlayID = el.ID AND sc.ID={GetDBParameterString("ID", Provider)}";

                IDataParameter[] parameter = { GetParameter("ID", column.Id, Provider) };

                EditingConfiguration.EditableLayerDataTable layerTable = new EditingConfiguration.EditableLayerDataTable();

                conn.Open();

                RunQuery(conn, ConnectionString, query, parameter, layerTable, Provider);

                if (layerTable.Rows.Count > 0) result = layerTable[0];
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts every column that has no id yet, then removes all stored columns of the layer
        /// that are not in the list, along with their values, all in one transaction.
        /// </summary>
        public IEnumerable<SchemaColumn> RefreshColumns(IEnumerable<SchemaColumn> columns, string layerId)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = GetDbConnection(ConnectionString, Provider);

                conn.Open();

                transaction = conn.BeginTransaction();

                // Turns the sequence into a list once, so the filter and RemoveUnusedColumns work
                // on the same objects and can see the ids that InsertColumn assigns.
                columns = columns as SchemaColumn[] ?? columns.ToArray();
                // A layerId that is not a valid Guid throws here, inside the try, so the
                // transaction is rolled back and the error is wrapped.
                var guid = Guid.Parse(layerId);

                var newColumns = columns.Where(x => x.Id == Guid.Empty);

                foreach (var column in newColumns)
                {
                    InsertColumn(conn, column, guid);
                }

                // This must run after the inserts. By then the new columns carry their ids and are
                // in the keep list, so the rows just written are not deleted.
                RemoveUnusedColumns(conn, columns, guid);

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction?.Rollback();
                throw new Exception("RefreshColumns Failed", e);
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }                
            }

            // Returns the columns as enumerated once, the new ones now carrying their assigned ids.
            return columns;
        }

        #region helper

        /// <summary>
        /// Values are deleted first, while their columns still exist for the subquery to find them
        /// by EditableOverlayID. If the columns went first, those value rows would no longer be
        /// matched and would remain.
        /// </summary>
        private void RemoveUnusedColumns(DbConnection oConn, IEnumerable<SchemaColumn> columns, Guid layerId)
        {
            // An empty list keeps only Guid.Empty, which no stored column has, so the NOT IN list
            // stays well-formed and every column of the layer is removed.
            IEnumerable<Guid> existingIds = columns.Select(c => c.Id).DefaultIfEmpty();

            int count = 0;
            var deleteParameters = new List<IDataParameter>();
            var deleteParamIds = new List<string>();

            // The string returned here is used both in the SQL text and as the parameter name.
            var layerIdParam = GetDBParameterString("layerId", Provider);
            deleteParameters.Add(GetParameter(layerIdParam, layerId, Provider));
            foreach (Guid guid in existingIds)
            {
                // Each id gets its own placeholder, ID_0, ID_1 and so on, in the order of the
                // list.
                string guidParam = GetDBParameterString($"ID_{count}", Provider);
                deleteParameters.Add(GetParameter(guidParam, guid, Provider));
                deleteParamIds.Add(guidParam);
                count ++;
            }

            var deleteValuesQuery = $"DELETE FROM [SchemaColumnValues] WHERE [SchemaColumnID] IN (SELECT [ID] FROM SchemaColumn WHERE [EditableOverlayID]={layerIdParam} AND [ID] NOT IN ({string.Join(",", deleteParamIds)}))";
            RunQuery(oConn, deleteValuesQuery, deleteParameters.ToArray(), out int _, Provider);


            // Uses the same parameter list as the values delete, so both statements compare
            // against the same layer and the same ids.
            var deleteColumnsQuery = $"DELETE FROM SchemaColumn WHERE [EditableOverlayID]={layerIdParam} AND [ID] NOT IN ({string.Join(",", deleteParamIds)})";
            RunQuery(oConn, deleteColumnsQuery, deleteParameters.ToArray(), out int _, Provider);
        }

        /// <summary>
        /// Always gives the column and each of its values a new id, overwriting any id they had.
        /// The column row is inserted before its values, which refer to the column's id.
        /// </summary>
        private void InsertColumn(DbConnection oConn, SchemaColumn column, Guid layerId)
        {
            column.Id = Guid.NewGuid();

            var columnParameter = new[] { GetParameter("ID", column.Id, Provider), GetParameter("EditableOverlayID", layerId, Provider), GetParameter("DisplayName", column.DisplayName, Provider), GetParameter("IsMandatory", column.IsMandatory, Provider), GetParameter("IsFreeDataEntry", column.IsFreeDataEntry, Provider) };

            var insertColumnQuery = $"INSERT INTO SchemaColumn (ID,EditableOverlayID,DisplayName,IsMandatory,IsFreeDataEntry) VALUES ({GetDBParameterString("ID",Provider)},{GetDBParameterString("EditableOverlayID",Provider)},{GetDBParameterString("DisplayName",Provider)},{GetDBParameterString("IsMandatory",Provider) },{GetDBParameterString("IsFreeDataEntry",Provider) });";

            var insertValueQuery = $"INSERT INTO SchemaColumnValues (ID,SchemaColumnID,Value,Label,[Index],[IsDefault]) VALUES ({GetDBParameterString("ID", Provider)},{GetDBParameterString("SchemaColumnID",Provider)},{GetDBParameterString("Value",Provider)},{GetDBParameterString("Label",Provider)},{GetDBParameterString("Index",Provider)},{GetDBParameterString("IsDefault",Provider)});";

            RunQuery(oConn, insertColumnQuery, columnParameter, out int _, Provider);

            if (column.Values != null && column.Values.Any())
            {
                foreach (SchemaColumnValue value in column.Values)
                {
                    value.Id = Guid.NewGuid();
                    var valueParameter = new[] { GetParameter("ID", value.Id, Provider), GetParameter("SchemaColumnID", column.Id, Provider), GetParameter("Value", value.Value, Provider), GetParameter("Label", value.Label, Provider), GetParameter("Index", value.Index, Provider), GetParameter("IsDefault", value.IsDefault, Provider) };

                    RunQuery(oConn, insertValueQuery, valueParameter, out int _, Provider);
                }
            }
        }

        #endregion
    }
}

/*
 * Keeps, in memory, one table of executed trigger actions. Each row holds an auto-numbered Id, the
 * time the action ran, and the delay, priority and action name that applied to it. The DataSet
 * constructor creates and registers the table, the table constructor builds the five columns and
 * makes Id the primary key, and the row class reads and writes those columns through the table's
 * typed column properties. Rows are made with NewTriggerActionExecutedRow, filled in, then added;
 * FindById and RemoveTriggerActionExecutedRow work only on rows already added.
 */
namespace BeltaZa.Client.RichClient.reminder
{
    /// <summary>Typed DataSet holding the history of executed trigger actions (collision avoidance)</summary>
    public partial class dsTrigger : global::System.Data.DataSet
    {
        /// <summary>
        /// Created once in the constructor and exposed read-only by TriggerActionExecuted, so that
        /// property and Tables refer to the same table.
        /// </summary>
        private TriggerActionExecutedDataTable tableTriggerActionExecuted;

        public dsTrigger()
        {
            this.DataSetName = "dsTrigger";
            this.tableTriggerActionExecuted = new TriggerActionExecutedDataTable();
            this.Tables.Add(this.tableTriggerActionExecuted);
        }

        public TriggerActionExecutedDataTable TriggerActionExecuted
        {
            get { return this.tableTriggerActionExecuted; }
        }

        public partial class TriggerActionExecutedDataTable : global::System.Data.DataTable
        {
            private global::System.Data.DataColumn columnId;
            private global::System.Data.DataColumn columnDateExecuted;
            private global::System.Data.DataColumn columnDelay;
            private global::System.Data.DataColumn columnPriority;
            private global::System.Data.DataColumn columnTriggerAction;

            public TriggerActionExecutedDataTable()
            {
                this.TableName = "TriggerActionExecuted";
                this.columnId = new global::System.Data.DataColumn("Id", typeof(int), null, global::System.Data.MappingType.Element);
                this.Columns.Add(this.columnId);
                this.columnDateExecuted = new global::System.Data.DataColumn("DateExecuted", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                this.Columns.Add(this.columnDateExecuted);
                this.columnDelay = new global::System.Data.DataColumn("Delay", typeof(int), null, global::System.Data.MappingType.Element);
                this.Columns.Add(this.columnDelay);
                this.columnPriority = new global::System.Data.DataColumn("Priority", typeof(int), null, global::System.Data.MappingType.Element);
                this.Columns.Add(this.columnPriority);
                this.columnTriggerAction = new global::System.Data.DataColumn("TriggerAction", typeof(string), null, global::System.Data.MappingType.Element);
                this.Columns.Add(this.columnTriggerAction);
                // The last argument makes this the table's primary key, which Rows.Find in
                // FindById needs; without a primary key Find throws.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnId }, true));
                // With the default seed 0 and step 1, added rows are numbered 0, 1, 2 and so on,
                // so callers never set Id.
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                // Read-only, which is why the row's Id property has no setter.
                this.columnId.ReadOnly = true;
                this.columnId.Unique = true;
            }

            internal global::System.Data.DataColumn IdColumn { get { return this.columnId; } }
            internal global::System.Data.DataColumn DateExecutedColumn { get { return this.columnDateExecuted; } }
            internal global::System.Data.DataColumn DelayColumn { get { return this.columnDelay; } }
            internal global::System.Data.DataColumn PriorityColumn { get { return this.columnPriority; } }
            internal global::System.Data.DataColumn TriggerActionColumn { get { return this.columnTriggerAction; } }

            public void AddTriggerActionExecutedRow(TriggerActionExecutedRow row)
            {
                this.Rows.Add(row);
            }

            public TriggerActionExecutedRow FindById(int Id)
            {
                // Returns null when no row has that Id.
                return ((TriggerActionExecutedRow)(this.Rows.Find(new object[] { Id })));
            }

            public TriggerActionExecutedRow NewTriggerActionExecutedRow()
            {
                // NewRow goes through NewRowFromBuilder below, which is why the cast holds. The
                // row stays detached until it is passed to AddTriggerActionExecutedRow.
                return ((TriggerActionExecutedRow)(this.NewRow()));
            }

            public void RemoveTriggerActionExecutedRow(TriggerActionExecutedRow row)
            {
                // Removes the row from the collection at once, rather than marking it deleted as
                // DataRow.Delete would.
                this.Rows.Remove(row);
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder)
            {
                return new TriggerActionExecutedRow(builder);
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes the table create
            /// TriggerActionExecutedRow instances, the type every typed member here casts to.
            /// </summary>
            protected override global::System.Type GetRowType()
            {
                return typeof(TriggerActionExecutedRow);
            }
        }

        public partial class TriggerActionExecutedRow : global::System.Data.DataRow
        {
            private TriggerActionExecutedDataTable tableTriggerActionExecuted;

            internal TriggerActionExecutedRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                // Caches the typed table so the properties can index by column object rather than
                // by column name.
                this.tableTriggerActionExecuted = ((TriggerActionExecutedDataTable)(this.Table));
            }

            public int Id
            {
                get { return ((int)(this[this.tableTriggerActionExecuted.IdColumn])); }
            }

            public global::System.DateTime DateExecuted
            {
                // The getters cast the stored value directly, so reading a column that was never
                // set (DBNull) throws InvalidCastException. Set DateExecuted, Delay, Priority and
                // TriggerAction before reading them.
                get { return ((global::System.DateTime)(this[this.tableTriggerActionExecuted.DateExecutedColumn])); }
                set { this[this.tableTriggerActionExecuted.DateExecutedColumn] = value; }
            }

            public int Delay
            {
                get { return ((int)(this[this.tableTriggerActionExecuted.DelayColumn])); }
                set { this[this.tableTriggerActionExecuted.DelayColumn] = value; }
            }

            public int Priority
            {
                get { return ((int)(this[this.tableTriggerActionExecuted.PriorityColumn])); }
                set { this[this.tableTriggerActionExecuted.PriorityColumn] = value; }
            }

            public string TriggerAction
            {
                get { return ((string)(this[this.tableTriggerActionExecuted.TriggerActionColumn])); }
                set { this[this.tableTriggerActionExecuted.TriggerActionColumn] = value; }
            }
        }
    }
}

/*
 * Business logic for a single-key variable table whose rows carry VART_CODE, VART_VALUE,
 * VART_NAME01 and ACTIVE_BIT. It offers validation, defaulting, a grid search, record navigation,
 * insert, update and delete, and each of these takes and returns a UID02153AE screen entity.
 * Problems are not thrown; they are added to the entity's Exceptions list, and callers read that
 * list. Initialize must run after the base class's Trans, ZZLiveBlock and ZZLOGON_ID are set,
 * because it copies them into the helper objects. Update and Delete share the objRetrieveEntity
 * and objCondition fields, and Retrieves also writes objCondition, so one instance should not run
 * these calls at the same time.
 */
using System;
using Dot.StreamObject;
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	#region UID02153AMe
	/// <summary>
	/// Every public operation except Verify, Default and UserDefine first checks the screen code
	/// UID02153A against a right: ACCESS, ADDNEW, UPDATE or DELETE. If the right is missing, it
	/// adds a Not...Right exception and returns without touching data.
	/// </summary>
	public class UID02153AM : BLogic
	{
		private const string ZFILE_NAME = "UID02153AM";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Holds the retrieve criteria built by Update or Delete; each call replaces it.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		/// <summary>
		/// Root filter condition. Retrieves, Update and Delete each overwrite it before adding
		/// clauses.
		/// </summary>
		private Condition objCondition;

		/// <summary>
		/// Supplies field defaults for Default; the constructor gives it the screen code.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Row-level permission helper bound to the ZNVARTBM table; it adds security filters to
		/// queries and supplies the security codes stamped on new rows.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();
		private XConvert _Convert = new XConvert();

		#region Constructors
		// Constructors
		public	UID02153AM() : base() { objDefault.UID_CODE = "UID02153A"; }
		#endregion // End Constructors
	    
		/// <summary>
		/// Copies the transaction, live block and logon id into each helper, so none of them works
		/// against the database until this has run.
		/// </summary>
		public void Initialize() {
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;

			_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DataPermission.Trans = this.Trans;
			_DataPermission.TABLE_NAME = "ZNVARTBM";
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			// Loads the current user's access rights for ZNVARTBM so that AccessCondition and
			// ACCESS_AUTH have data when later methods use them.
			_DataPermission.DataAccessRight();

			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DocsPermission.Trans = this.Trans;
			
			_Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			_Setting.Trans = this.Trans;
		}
        #region Verify
        /// <summary>
        /// Method Verify UID02153AE
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE Verify(UID02153AE _Entity) 
		{
			// The code is trimmed before the emptiness test, so an entry made only of spaces
			// becomes empty and is reported as DataMiss.
			_Entity.VART_CODE = _Entity.VART_CODE.Trim();
			if (Util.IsNullOrEmpty(_Entity.VART_CODE))
			{
			  // Validation keeps going after a miss, so one call can report both VART_CODE and
			  // ACTIVE_BIT, and the caller can show every missing field at once.
			  _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.ACTIVE_BIT))
			{
			  _Entity.Exceptions.Add(new LogisticException("ACTIVE_BIT", "DataMiss", ""));
			}

			return _Entity;
		}
		/// <summary>
		/// Method Verify List[UID02153AE]
		/// </summary>
		/// <param name="_Entitys"></param>
		/// <returns></returns>
		public List<UID02153AE> Verify(List<UID02153AE> _Entitys)
		{
			// Builds a new list of the same entity objects, each validated in place, in input
			// order; an empty input gives an empty list.
			List<UID02153AE> _Entitys1 = new List<UID02153AE>();
			foreach (UID02153AE _Entity in _Entitys)
			{
				_Entitys1.Add(Verify(_Entity));
			}
			return _Entitys1;
		}
        #endregion
        #region Default
        /// <summary>
		/// Method Default UID02153AE
		/// </summary>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02153AE Default(UID02153AE _Entity)
		{
			// Each field is passed with its current value, so getDefault decides per field which
			// value is kept; the screen code set in the constructor selects which defaults apply.
			_Entity.VART_CODE = objDefault.getDefault("VART_CODE", _Entity.VART_CODE);
			_Entity.VART_VALUE = objDefault.getDefault("VART_VALUE", _Entity.VART_VALUE);
			_Entity.VART_NAME01 = objDefault.getDefault("VART_NAME01", _Entity.VART_NAME01);
			_Entity.ACTIVE_BIT = objDefault.getDefault("ACTIVE_BIT", _Entity.ACTIVE_BIT);
			
			return _Entity;
		}
		/// <summary>
		/// Method Default List[UID02153AE]
		/// </summary>
		/// <param name="_Entitys"></param>
		/// <returns></returns>
		public List<UID02153AE> Default(List<UID02153AE> _Entitys)
		{
			List<UID02153AE> _Entitys1 = new List<UID02153AE>();
			foreach (UID02153AE _Entity in _Entitys)
			{
				_Entitys1.Add(Default(_Entity));
			}
			return _Entitys1;
		}
        #endregion
        #region Search
        /// <summary>
        /// Method Search UID02153AE
        /// </summary>
        /// <param name="objEventArgs"></param>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE Search(XEventArgs objEventArgs, UID02153AE _Entity)
		{
			// Without ACCESS right the entity comes back with only the exception and no Wxf result
			// set.
			if (!_DocsPermission.AccessRight("UID02153A", this.ZZLOGON_ID, "ACCESS")) //Security
			{
				_Entity.Exceptions.Add(new LogisticException("UID02153A", "NotAccessRight", ""));
				return _Entity;
			}

			ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
			objZZSQLStatement.Trans = this.Trans;
			objZZSQLStatement.UID_CODE = "UID02153A";
			objZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
			// The SQL statement is limited to one row more than objEventArgs.Top, while the row
			// reader below is given Top itself.
			objZZSQLStatement.Restrict = objEventArgs.Top + 1;
			objZZSQLStatement.Process("QID02153A");

			ZZQLite dynZZQLite = objZZSQLStatement.oZZQLite;
			// Up to three column/value pairs from the event data become extra WHERE clauses on the
			// QID02153A query; Make then produces the final SQL text.
			dynZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName1"], objEventArgs.Data["Value1"]); 
			dynZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName2"], objEventArgs.Data["Value2"]); 
			dynZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName3"], objEventArgs.Data["Value3"]);
			dynZZQLite.Make();

			QueryRows objQueryRows = new QueryRows(Trans);
			objQueryRows.CommandText = dynZZQLite.SQLStatement;

			objQueryRows.Top = objEventArgs.Top;
			objQueryRows.Open();

			Wxf dynWxf = new Wxf();
			// The result grid's columns are declared in the same order as the query's attribute
			// mappings, and this order is what lets the read loop match reader columns to grid
			// fields by position.
			dynWxf.XDeclareStart();
			foreach (AttributeMapping dynAttributeMapping in dynZZQLite.AttributeMappings)
			{
				dynWxf.XDeclare(dynAttributeMapping);
			}

			dynWxf.XDeclareFinal();

			string PK_DATA;
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;

			while (!objQueryRows.EOF)
			{
				PK_DATA = "";
				dynWxf.AddNew();
				
				int i = 0;

				// The index i walks the reader columns in step with the mappings, so the nth
				// mapping gets the nth selected column.
				foreach (AttributeMapping dynAttributeMapping in dynZZQLite.AttributeMappings)
				{
					object objValue = objQueryRows[i];
					dynWxf[dynAttributeMapping.Name] = objValue;
					
					// Looks up column metadata to find out whether this column is part of the
					// table's primary key.
					objZZCOLUMN.getDefault(dynAttributeMapping.TableName, dynAttributeMapping.ColumnName); 
					if (objZZCOLUMN.PK_COLUMN_BIT)
					{
						if (PK_DATA != "")	PK_DATA += "|";
						// Each key column is encoded as Base64 of "COLUMN=value", and parts are
						// joined with "|". For example, with two key columns A=1 and B=2, PK_DATA
						// is Base64("A=1") + "|" + Base64("B=2").
						PK_DATA += ZZGeneral.Base64Encoder(dynAttributeMapping.ColumnName + "=" + objValue);
					}
					i++;
				}

				dynWxf.PK_DATA = PK_DATA;
				// Commits the filled row to the grid before the reader moves on; PK_DATA is reset
				// at the top of each loop so keys do not carry over between rows.
				dynWxf.Update();
				objQueryRows.MoveNext();
			}
			
		    objQueryRows.Close();

			_Entity.Wxf = dynWxf;

			return _Entity;
		}
        /// <summary>
        /// Method Retrieves UID02153AE
        /// </summary>
        /// <param name="objEventArgs"></param>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE Retrieves(XEventArgs objEventArgs, UID02153AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02153A", this.ZZLOGON_ID, "ACCESS")) //Security
            {
                _Entity.Exceptions.Add(new LogisticException("UID02153A", "NotAccessRight", ""));
                return _Entity;
            }

            // A local criteria object is used here, so the shared objRetrieveEntity field is not
            // touched; the objCondition field, however, is replaced.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ZNVARTBMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;

            objCondition = objRetrieveEntity.NewCondition();
            // Reads the sort-direction setting, with "YES" as its default; every navigation case
            // derives its ordering and comparison from it.
            bool ZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

            switch (objEventArgs.UDEF_CODE)
            {
                // FIRST and LAST differ only in sort direction; taking the first row of the result
                // gives the lowest or highest code.
                case "FIRST":
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

                case "LAST":
                    objRetrieveEntity.OrderBy("VART_CODE", !ZZOrderByAsc);
                    break;

                case "NEXT":
                    // NEXT compares against P_DATA when it is non-empty, otherwise against the
                    // current VART_CODE. With ascending order and current code "B", it filters
                    // codes > "B" sorted ascending, so the first row returned is the next code.
                    if (_Entity.P_DATA=="")
                    {
                        if (ZZOrderByAsc) { objCondition.GreaterThan("VART_CODE", _Entity.VART_CODE);
                        } else { objCondition.LessThan("VART_CODE", _Entity.VART_CODE);
                        }
                    } else 
                    {
                        if (ZZOrderByAsc) { objCondition.GreaterThan("VART_CODE", _Entity.P_DATA);
                        } else { objCondition.LessThan("VART_CODE", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

                case "PREV":
                    // PREV flips both the comparison and the sort. With ascending order and
                    // current code "B", it filters codes < "B" sorted descending, so the first row
                    // is the nearest lower code.
                    if (ZZOrderByAsc) { objCondition.LessThan("VART_CODE", _Entity.VART_CODE);
                    } else { objCondition.GreaterThan("VART_CODE", _Entity.VART_CODE);
                    }
                    objRetrieveEntity.OrderBy("VART_CODE", !ZZOrderByAsc);
                    break;

                case "CANCEL":
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

                case "LOOKUP":
                    // When the event data has more than one pair, each pair goes into its own
                    // child condition created from objCondition; with a single pair, the
                    // expression is added straight to the root condition.
                    foreach (KeyValuePair<string, string> pair in objEventArgs.Data)
                    {
                        if (objEventArgs.Data.Count>1) {
                            Condition objCondition1= objCondition.NewCondition();
                            objCondition1.Expression(pair.Key, objEventArgs.Data[pair.Key]);
                        } else objCondition.Expression(pair.Key, objEventArgs.Data[pair.Key]);
                    }
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

                case "ACTIVETAB":
                    // Without a current code, no key filter is applied and the first row in sort
                    // order is returned; the default case below does the same.
                    if (_Entity.VART_CODE!="") objCondition.Equals("VART_CODE", _Entity.VART_CODE);
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

                default:
                    if (_Entity.VART_CODE!="") objCondition.Equals("VART_CODE", _Entity.VART_CODE);
                    objRetrieveEntity.OrderBy("VART_CODE", ZZOrderByAsc);
                    break;

            }
            
            // Both literals are non-empty, so these LOGON_ID and ROLE_CODE filters are always
            // added to the query.
            if (!String.IsNullOrEmpty("Everyone"))	objCondition.Equals("LOGON_ID", "Everyone");
            if (!String.IsNullOrEmpty("UXDefault"))	objCondition.Equals("ROLE_CODE", "UXDefault");

            // Adds the user's row-level security restrictions on top of the navigation filters.
            _DataPermission.AccessCondition(objCondition);

            List<ZNVARTBMEntity> ZNVARTBMEntitys = this.Trans.RetrieveEntitys<ZNVARTBMEntity>(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + ZNVARTBMEntitys.Count);

            // IF DATA EOF
            if ((ZNVARTBMEntitys.Count == 0) && (objEventArgs.UDEF_CODE == "NEXT"))
            {
                _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataEOF", "DataEOF"));
                return _Entity;
            }
            // IF DATA BOF
            if ((ZNVARTBMEntitys.Count == 0) && (objEventArgs.UDEF_CODE == "PREV"))
            {
                _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataBOF", "DataBOF"));
                return _Entity;
            }
            // IF DATA FIRST OR LAST
            if ((ZNVARTBMEntitys.Count == 0) && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataBlank", "DataBlank"));
                return _Entity;
            }
            if ((ZNVARTBMEntitys.Count == 0) && (objEventArgs.UDEF_CODE == "LOOKUP"))
            {
                return _Entity;
            }
            if ((ZNVARTBMEntitys.Count == 0) && (objEventArgs.UDEF_CODE == "ACTIVETAB"))
            {
                return _Entity;
            }
            // For any other mode with no rows, the entity is returned as it came, except CANCEL,
            // which still marks it Verified.
            if (ZNVARTBMEntitys.Count == 0)
            {
                // CANCEL
                if (objEventArgs.UDEF_CODE == "CANCEL") _Entity.DATA_STATUS_CODE = "Verified";
                return _Entity;
            }

            // Only the first row is used; the ordering chosen above decides which row that is.
            ZNVARTBMEntity ZNVARTBMEntity = ZNVARTBMEntitys[0];
			ZZTrace.IXLELIN_DEBUG_LOG = true;

            _Entity.VART_CODE = ZNVARTBMEntity.VART_CODE;
			_Entity.VART_VALUE = ZNVARTBMEntity.VART_VALUE;
			_Entity.VART_NAME01 = ZNVARTBMEntity.VART_NAME01;
			_Entity.ACTIVE_BIT = ZNVARTBMEntity.ACTIVE_BIT;
			// Audit timestamps are converted to display strings for the screen, and the user ids
			// are copied as they are.
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(ZNVARTBMEntity.ZADD_DATE);
			_Entity.UZADD_USER = ZNVARTBMEntity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(ZNVARTBMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = ZNVARTBMEntity.ZCHG_USER;

			_Entity.USECURITY_CODE1 = ZNVARTBMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = ZNVARTBMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = ZNVARTBMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = ZNVARTBMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = ZNVARTBMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = ZNVARTBMEntity.ZSECURITY_CODE6;
			
            // Marks the entity as loaded from a stored row; the empty-result paths never set this,
            // apart from CANCEL.
            _Entity.DATA_STATUS_CODE = "Verified";

			return _Entity;
		}
        #endregion
        #region AddNew
        /// <summary>
        /// Method Addnew UID02153AE
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE AddNew(UID02153AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02153A", this.ZZLOGON_ID, "ADDNEW")) //Security
			{
				_Entity.Exceptions.Add(new LogisticException("UID02153A", "NotAddnewRight", ""));
				return _Entity;
			}

			// Tagging the activity before Verify means the validation runs in the context of an
			// insert.
			_Entity.ATVT_CODE = "ADDNEW";
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) 
				return _Entity;

			ZNVARTBMEntity dynZNVARTBMEntity = new ZNVARTBMEntity();
			ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
			objZZHDKeyLib.Trans = this.Trans;

			dynZNVARTBMEntity.VART_CODE = _Entity.VART_CODE; // Key Number
			// Probes the key directly; Verified being set means a row with this code already
			// exists, and the insert is refused with DataExist.
			this.Trans.RetrieveEntity(dynZNVARTBMEntity);
			if (dynZNVARTBMEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataExist", _Entity.VART_CODE));
				return _Entity; 
			}

			// The probed entity object is reused as the insert record, so only creation fields are
			// stamped; change date and user are left unset.
			dynZNVARTBMEntity.ZADD_DATE = DateTime.Now;
			dynZNVARTBMEntity.ZADD_USER = this.ZZLOGON_ID; 

			// Reloads the access rights for ZNVARTBM so that ACCESS_AUTH reflects the current user
			// when the security codes are stamped.
			_DataPermission.TABLE_NAME = "ZNVARTBM";
			_DataPermission.DataAccessRight();
			dynZNVARTBMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			dynZNVARTBMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			dynZNVARTBMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			dynZNVARTBMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			dynZNVARTBMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			dynZNVARTBMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			// Besides the six codes, a numeric SECURITY_RIGHT is stored on the row but is not
			// copied back to the screen entity.
			dynZNVARTBMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			_Entity.UZADD_DATE = _Convert.ToDateTimeString(dynZNVARTBMEntity.ZADD_DATE);
			_Entity.UZADD_USER = dynZNVARTBMEntity.ZADD_USER;
			// The change fields were never assigned on this new record, so the screen receives
			// whatever ZCHG_DATE and ZCHG_USER hold by default.
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(dynZNVARTBMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = dynZNVARTBMEntity.ZCHG_USER;

			_Entity.USECURITY_CODE1 = dynZNVARTBMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = dynZNVARTBMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = dynZNVARTBMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = dynZNVARTBMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = dynZNVARTBMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = dynZNVARTBMEntity.ZSECURITY_CODE6;

			dynZNVARTBMEntity.VART_CODE = _Entity.VART_CODE;
			dynZNVARTBMEntity.VART_VALUE = _Entity.VART_VALUE;
			dynZNVARTBMEntity.VART_NAME01 = _Entity.VART_NAME01;
			dynZNVARTBMEntity.ACTIVE_BIT = _Entity.ACTIVE_BIT;			
            // The record is saved only after every field is set; any earlier return leaves the
            // table untouched.
            this.Trans.SaveChanges(dynZNVARTBMEntity);
			
			return _Entity;
		}
        #endregion
        #region Update
        /// <summary>
        /// Method Update UID02153AE
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE Update(UID02153AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02153A", this.ZZLOGON_ID, "UPDATE")) //Security
			{
				_Entity.Exceptions.Add(new LogisticException("UID02153A", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "UPDATE";
			// This explicit empty check runs before Verify, so an empty code can be reported twice
			// as DataMiss.
			if (_Entity.VART_CODE == "") {
				_Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataMiss", ""));
			}
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) 
				return _Entity;

			objRetrieveEntity = new CriteriaRetrieve(typeof(ZNVARTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();

			objCondition.Equals("VART_CODE", _Entity.VART_CODE);
			if (!String.IsNullOrEmpty("Everyone"))	objCondition.Equals("LOGON_ID", "Everyone");
			if (!String.IsNullOrEmpty("UXDefault"))	objCondition.Equals("ROLE_CODE", "UXDefault");

			// Applies the user's update-level restrictions, so a row that exists but is outside
			// the user's rights is not found and gives DataNotFd.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject objEntityObject = this.Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null)
			{
				ZNVARTBMEntity dynZNVARTBMEntity = (ZNVARTBMEntity)objEntityObject;
				if (dynZNVARTBMEntity.Verified)
				{
					dynZNVARTBMEntity.ZCHG_DATE = DateTime.Now;
					dynZNVARTBMEntity.ZCHG_USER = this.ZZLOGON_ID; 

					// VART_CODE is written back with the same value used to find the row, so the
					// key is unchanged by an update.
					dynZNVARTBMEntity.VART_CODE = _Entity.VART_CODE;
					dynZNVARTBMEntity.VART_VALUE = _Entity.VART_VALUE;
					dynZNVARTBMEntity.VART_NAME01 = _Entity.VART_NAME01;
					dynZNVARTBMEntity.ACTIVE_BIT = _Entity.ACTIVE_BIT;					
                    this.Trans.SaveChanges(dynZNVARTBMEntity);

					// Audit and security fields are echoed back from the saved record so the
					// screen shows the new change stamp.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(dynZNVARTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = dynZNVARTBMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(dynZNVARTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = dynZNVARTBMEntity.ZCHG_USER;

					_Entity.USECURITY_CODE1 = dynZNVARTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = dynZNVARTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = dynZNVARTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = dynZNVARTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = dynZNVARTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = dynZNVARTBMEntity.ZSECURITY_CODE6;
				} 
				else
				{
					_Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataNotFd", ""));
			}
			
			return _Entity;
		}
        #endregion
        #region Delete
        /// <summary>
        /// Method Delete UID02153AE
        /// </summary>
        /// <param name="_Entity"></param>
        /// <returns></returns>
        public UID02153AE Delete(UID02153AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02153A", this.ZZLOGON_ID, "DELETE")) //Security
			{
				_Entity.Exceptions.Add(new LogisticException("UID02153A", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";			
			// An empty key is rejected before any query is built, so a delete never runs with no
			// key filter.
			if (_Entity.VART_CODE == "")
			{
			  _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataMiss", ""));
			  return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(ZNVARTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();

			objCondition.Equals("VART_CODE", _Entity.VART_CODE);
			if (!String.IsNullOrEmpty("Everyone"))	objCondition.Equals("LOGON_ID", "Everyone");
			if (!String.IsNullOrEmpty("UXDefault"))	objCondition.Equals("ROLE_CODE", "UXDefault");

			// Delete-level row restrictions go onto the same condition, so only rows the user may
			// delete can be matched.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject objEntityObject = this.Trans.RetrieveEntity(objRetrieveEntity);
			
			if (objEntityObject != null) 
			{
			  if (objEntityObject.Verified)
			  {
					// The delete is handed to the transaction; both not-found paths return
					// DataNotFd without deleting.
					this.Trans.DeleteEntity(objEntityObject);
			  }
			  else
			  {
					_Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataNotFd", ""));
					return _Entity;
			  }
			}
			else 
			{
			  _Entity.Exceptions.Add(new LogisticException("VART_CODE", "DataNotFd", ""));
			  return _Entity;
			}
			
			return _Entity;
		}
        #endregion

        #region UserDefine
		/// <summary>
		/// Method User Define UID02153AE
		/// </summary>
		/// <param name="objEventArgs"></param>
		/// <param name="_Entity"></param>
		/// <returns></returns>
		public UID02153AE UserDefine(XEventArgs objEventArgs, UID02153AE _Entity)
		{
			// A hook for screen-specific actions; it currently returns the entity unchanged.
			return _Entity;
		}
		#endregion
	}
	#endregion

}

/*
 * Exercises the variable model against the database named by the ZZDbName environment variable.
 * Each test builds the data it needs and opens a model for one logon through Model. It then drives
 * a single job and checks either the returned entity or the first exception that entity carries.
 * Retrieve wraps a browse verb and a current code for Retrieves, and Logistic turns the outcome
 * into the short "name logistic" text most assertions compare. Tests that check the table with a
 * SQL query commit the model's transaction first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>The model's jobs, set up as UID02153AUI.Process sets it up.</summary>
    public class ModelTests
    {
        /// <summary>
        /// Fills in the transaction and both logon fields before Initialize runs. The one logon
        /// string goes into both ZZLiveBlock and ZZLOGON_ID. The model comes back with its
        /// transaction still open, so each test decides whether to Commit or Close it.
        /// </summary>
        static UID02153AM Model(string cLOGON_ID)
        {
            UID02153AM objModel = new UID02153AM();
            // If ZZDbName is unset, GetEnvironmentVariable returns null, and that null is what
            // StreamContext receives.
            objModel.Trans = new StreamContext(Environment.GetEnvironmentVariable("ZZDbName"));
            objModel.Trans.Writeable = true;
            objModel.ZZLiveBlock = cLOGON_ID;
            objModel.ZZLOGON_ID = cLOGON_ID;
            objModel.Initialize();
            return objModel;
        }

        /// <summary>
        /// Puts the browse verb (FIRST, NEXT, PREV, LAST or an empty string) into the event args
        /// and the current code into a fresh entity. It returns whatever entity Retrieves hands
        /// back.
        /// </summary>
        static UID02153AE Retrieve(UID02153AM objModel, string cUDEF_CODE, string cVART_CODE)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = cUDEF_CODE;
            return objModel.Retrieves(objArgs, new UID02153AE { VART_CODE = cVART_CODE });
        }

        /// <summary>
        /// Gives an empty string when the entity carries no exceptions. Otherwise it joins the
        /// first exception's Name and Logistic with one space, for example "VART_CODE DataEOF". Any
        /// later exceptions are ignored.
        /// </summary>
        static string Logistic(UID02153AE objEntity)
        {
            return objEntity.Exceptions.Count == 0 ? "" : objEntity.Exceptions[0].Name + " " + objEntity.Exceptions[0].Logistic;
        }

        [Fact]
        public void Retrieves_BrowsesInOrderAndReportsTheEnds()
        {
            Db.Create();
            Db.Variables();
            UID02153AM objModel = Model("ADMIN");
            // FIRST is given an empty code, so its result cannot depend on a current record.
            Assert.Equal("A", Retrieve(objModel, "FIRST", "").VART_CODE);
            UID02153AE objEntity = Retrieve(objModel, "NEXT", "A");
            Assert.Equal("B beta False Verified", objEntity.VART_CODE + " " + objEntity.VART_NAME01 + " " + objEntity.ACTIVE_BIT + " " + objEntity.DATA_STATUS_CODE);
            Assert.Equal("B", Retrieve(objModel, "PREV", "C").VART_CODE);
            // D is above ADMIN's security right, so C is the last and the end of NEXT.
            Assert.Equal("C", Retrieve(objModel, "LAST", "").VART_CODE);
            // Stepping past either end reports instead of moving: NEXT from C gives DataEOF, and
            // PREV from A gives DataBOF.
            Assert.Equal("VART_CODE DataEOF", Logistic(Retrieve(objModel, "NEXT", "C")));
            Assert.Equal("VART_CODE DataBOF", Logistic(Retrieve(objModel, "PREV", "A")));
            // An empty verb fetches the given code directly. C comes back, but for D, which lies
            // outside ADMIN's security right, DATA_STATUS_CODE stays empty.
            Assert.Equal("", Retrieve(objModel, "", "D").DATA_STATUS_CODE);
            Assert.Equal("C", Retrieve(objModel, "", "C").VART_CODE);
        }

        [Fact]
        public void Retrieves_OnAnEmptyTableIsDataBlank_AndZZOrderByAscNoReverses()
        {
            Db.Create();
            UID02153AM objModel = Model("ADMIN");
            // With no variables at all, both FIRST and LAST report DataBlank on VART_CODE.
            Assert.Equal("VART_CODE DataBlank", Logistic(Retrieve(objModel, "FIRST", "")));
            Assert.Equal("VART_CODE DataBlank", Logistic(Retrieve(objModel, "LAST", "")));
            // The first model's transaction is closed, and a new model is built only after the
            // ZZOrderByAsc row is inserted.
            objModel.Trans.Close();
            Db.Variables();
            // ZZOrderByAsc set to NO reverses the browse: FIRST gives C, and NEXT from B gives A.
            Db.Exec("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
            objModel = Model("ADMIN");
            Assert.Equal("C", Retrieve(objModel, "FIRST", "").VART_CODE);
            Assert.Equal("A", Retrieve(objModel, "NEXT", "B").VART_CODE);
        }

        [Fact]
        public void Retrieves_LookupOrsItsColumnsWithinTheSecurityCondition()
        {
            Db.Create();
            Db.Variables();
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = "LOOKUP";
            // The two columns are OR-ed. D matches on VART_VALUE 4 and C on a name containing gam,
            // so the expected C only holds if either column may match.
            objArgs.Data["ZNVARTBM.VART_VALUE"] = "4";
            objArgs.Data["ZNVARTBM.VART_NAME01"] = "gam";
            UID02153AM objModel = Model("ADMIN");
            // D's value matches, but D is above ADMIN's security right.
            Assert.Equal("C", objModel.Retrieves(objArgs, new UID02153AE()).VART_CODE);
            // A Data key carrying quotes and OR text in place of a column name is expected to make
            // the lookup throw ArgumentException.
            objArgs.Data["ROLE_CODE') OR ('1'='1"] = "x";
            Assert.Throws<ArgumentException>(() => objModel.Retrieves(objArgs, new UID02153AE()));
        }

        [Fact]
        public void AddNew_SavesWithAuditAndSecurity_AndRefusesAMissingOrExistingCode()
        {
            Db.Create();
            Db.Variables();
            UID02153AM objModel = Model("ADMIN");
            // A code of only spaces counts as missing (DataMiss), and the existing code A gives
            // DataExist.
            Assert.Equal("VART_CODE DataMiss", Logistic(objModel.AddNew(new UID02153AE { VART_CODE = "  " })));
            Assert.Equal("VART_CODE DataExist", Logistic(objModel.AddNew(new UID02153AE { VART_CODE = "A" })));
            // The code is given as " N " but found below as 'N', so the stored code is trimmed.
            // The audit user and security code are already on the returned entity before the
            // commit.
            UID02153AE objEntity = objModel.AddNew(new UID02153AE { VART_CODE = " N ", VART_VALUE = "v", VART_NAME01 = "new", ACTIVE_BIT = true });
            Assert.Equal("ADMIN HQ", objEntity.UZADD_USER + " " + objEntity.USECURITY_CODE1);
            objModel.Trans.Commit();
            // Besides the supplied fields, the row holds security right 50, LOGON_ID Everyone and
            // ROLE_CODE UXDefault. ACTIVE_BIT true is stored as 1.
            Assert.Equal("N|v|new|1|ADMIN|HQ|50|Everyone|UXDefault", Db.Scalar("SELECT VART_CODE || '|' || VART_VALUE || '|' || VART_NAME01 || '|' || ACTIVE_BIT"
                + " || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT || '|' || LOGON_ID || '|' || ROLE_CODE FROM ZNVARTBM WHERE VART_CODE = 'N'"));
        }

        [Fact]
        public void Update_SavesTheChanges_AndRefusesACodeNotThere()
        {
            Db.Create();
            Db.Variables();
            UID02153AM objModel = Model("ADMIN");
            UID02153AE objEntity = objModel.Update(new UID02153AE { VART_CODE = "B", VART_VALUE = "changed", ACTIVE_BIT = true });
            Assert.Equal("ADMIN", objEntity.UZCHG_USER);
            Assert.Equal("VART_CODE DataNotFd", Logistic(objModel.Update(new UID02153AE { VART_CODE = "X" })));
            // D exists but lies outside ADMIN's security right, so Update reports it as DataNotFd,
            // exactly like the absent X.
            Assert.Equal("VART_CODE DataNotFd", Logistic(objModel.Update(new UID02153AE { VART_CODE = "D" })));
            objModel.Trans.Commit();
            Assert.Equal("changed|1|ADMIN", Db.Scalar("SELECT VART_VALUE || '|' || ACTIVE_BIT || '|' || ZCHG_USER FROM ZNVARTBM WHERE VART_CODE = 'B'"));
        }

        [Fact]
        public void Delete_RemovesTheVariable_AndRefusesACodeNotThere()
        {
            Db.Create();
            Db.Variables();
            UID02153AM objModel = Model("ADMIN");
            // The first delete of B succeeds with no exception. Repeating it finds nothing, and D
            // is again not found because of its security right.
            Assert.Equal("", Logistic(objModel.Delete(new UID02153AE { VART_CODE = "B" })));
            Assert.Equal("VART_CODE DataNotFd", Logistic(objModel.Delete(new UID02153AE { VART_CODE = "B" })));
            Assert.Equal("VART_CODE DataNotFd", Logistic(objModel.Delete(new UID02153AE { VART_CODE = "D" })));
            objModel.Trans.Commit();
            // Three rows remain from A, B, C and D once B is gone; the raw count is taken with no
            // security filter.
            Assert.Equal(3L, Db.Scalar("SELECT count(*) FROM ZNVARTBM"));
        }

        [Fact]
        public void Default_FillsZZDEFAULTsValues_AndKeepsTheOthers()
        {
            Db.Create();
            // After this edit VART_VALUE defaults to v0, and VART_NAME01 has no default row.
            Db.Exec("UPDATE ZZDEFAULT SET DEFAULT_VALUE = 'v0' WHERE COLUMN_NAME = 'VART_VALUE'; DELETE FROM ZZDEFAULT WHERE COLUMN_NAME = 'VART_NAME01'");
            UID02153AE objEntity = Model("ADMIN").Default(new UID02153AE { VART_CODE = "A", VART_VALUE = "1", VART_NAME01 = "alpha" });
            // Default blanks the code, takes v0 from ZZDEFAULT and keeps alpha where no default
            // exists. It also returns ACTIVE_BIT True, though the input never set it.
            Assert.Equal("|v0|alpha|True", objEntity.VART_CODE + "|" + objEntity.VART_VALUE + "|" + objEntity.VART_NAME01 + "|" + objEntity.ACTIVE_BIT);
        }

        [Fact]
        public void Search_ReturnsTheFilteredRowsWithTheirKeys()
        {
            Db.Create();
            Db.Variables();
            XEventArgs objArgs = new XEventArgs();
            objArgs.Top = 10;
            // All six filter keys start as empty strings, so the unused third pair is present but
            // blank.
            foreach (string cKey in new[] { "ColumnName1", "Value1", "ColumnName2", "Value2", "ColumnName3", "Value3" }) objArgs.Data[cKey] = "";
            objArgs.Data["ColumnName1"] = "VART_NAME01";
            objArgs.Data["Value1"] = "a";
            // Columns may be bare or table-qualified. A name containing a with ACTIVE_BIT 1 leaves
            // A, C and D, in code order.
            objArgs.Data["ColumnName2"] = "ZNVARTBM.ACTIVE_BIT";
            objArgs.Data["Value2"] = "1";
            UID02153AM objModel = Model("ADMIN");
            DataTable objRows = objModel.Search(objArgs, new UID02153AE()).Wxf;
            Assert.Equal(new[] { "A", "C", "D" }, new[] { objRows.Rows[0]["VART_CODE"], objRows.Rows[1]["VART_CODE"], objRows.Rows[2]["VART_CODE"] });
            Assert.Equal(3, objRows.Rows.Count);
            // A row's PK_DATA equals what a new entity with the same code computes, so the key can
            // be rebuilt from the code alone.
            Assert.Equal(new UID02153AE { VART_CODE = "C" }.PK_DATA, objRows.Rows[1]["PK_DATA"]);
            // Top caps the result: 2 leaves two of the three matches.
            objArgs.Top = 2;
            Assert.Equal(2, objModel.Search(objArgs, new UID02153AE()).Wxf.Rows.Count);
            // LOGON_ID as a filter column is expected to make Search throw ArgumentException.
            objArgs.Data["ColumnName3"] = "LOGON_ID";
            objArgs.Data["Value3"] = "E";
            Assert.Throws<ArgumentException>(() => objModel.Search(objArgs, new UID02153AE()));
        }

        [Fact]
        public void EveryJob_ChecksItsRightFirst()
        {
            Db.Create();
            Db.Variables();
            // Only VIEWER is granted ACCESS on UID02153A here; GUEST gets no row.
            Db.Exec("INSERT INTO ZZDOCSRIGHT VALUES ('UID02153A', 'VIEWER', 'ACCESS')");
            UID02153AM objModel = Model("GUEST");
            // Without access, both Retrieves and Search stop at NotAccessRight, named after the
            // form UID02153A.
            Assert.Equal("UID02153A NotAccessRight", Logistic(Retrieve(objModel, "FIRST", "")));
            Assert.Equal("UID02153A NotAccessRight", Logistic(objModel.Search(new XEventArgs(), new UID02153AE())));
            objModel.Trans.Close();
            objModel = Model("VIEWER");
            // ACCESS alone allows browsing, but each write job reports its own missing right.
            Assert.Equal("A", Retrieve(objModel, "FIRST", "").VART_CODE);
            Assert.Equal("UID02153A NotAddnewRight", Logistic(objModel.AddNew(new UID02153AE { VART_CODE = "N" })));
            Assert.Equal("UID02153A NotUpdateRight", Logistic(objModel.Update(new UID02153AE { VART_CODE = "A" })));
            Assert.Equal("UID02153A NotDeleteRight", Logistic(objModel.Delete(new UID02153AE { VART_CODE = "A" })));
        }
    }
}

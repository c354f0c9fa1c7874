/*
 * Drives the variable page through a Browser. Open loads the page from a query string. Click takes
 * a pattern matched against the page's HTML to choose a button, followed by field name and value
 * pairs for that post. Value and Html then read the page that came back. The query's ZZLiveBlock
 * picks the logon, so the same page is checked under different rights.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
    /// <summary>The page's jobs, through the start handler, posting the form as its buttons do.</summary>
    public class PageTests
    {
        /// <summary>
        /// Runs the same two setup calls the model tests use, then opens a new browser on the
        /// query; most page tests start here.
        /// </summary>
        static Browser Open(string cQuery)
        {
            Db.Create();
            Db.Variables();
            return new Browser().Open(cQuery);
        }

        [Fact]
        public void Open_ShowsFormLookupGridToolbarAndSecurityCaptions()
        {
            Db.Create();
            Db.Variables();
            // This ZZCDF row gives UID02153A an OWNER field of type L. The page shows it as its
            // caption followed by a hidden input named Txt_CDF_OWNER.
            Db.Exec("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, ORDINAL) VALUES ('UID02153A', 'OWNER', 'Owner', 'L', 108000)");
            // With no code in the query, the page opens on A.
            Browser objPage = new Browser().Open("ZZLiveBlock=ADMIN");
            Assert.Equal("A", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Equal("alpha", objPage.Value("Txt_ZNVARTBM_VART_NAME01"));
            Assert.Contains("<label>Owner</label> <input type=\"hidden\" name=\"Txt_CDF_OWNER\"", objPage.Html);
            // The lookup column list offers the any-column choice ahead of the real columns.
            Assert.Contains("<option value=\"ZZLOOKUP_ANY_COLUMN\">Any column</option><option value=\"ZNVARTBM.VART_CODE\">Code</option>", objPage.Html);
            Assert.Contains("<td>C</td><td>3</td><td>gamma</td>", objPage.Html);
            Assert.Contains(">Next</button>", objPage.Html);
            // ADMIN sees the security caption; VIEWER, below, does not.
            Assert.Contains("Security code 1: </div>", objPage.Html);

            Db.Exec("INSERT INTO ZZDOCSRIGHT VALUES ('UID02153A', 'VIEWER', 'ACCESS')");
            // On a plain open, lnk_ZNVARTBM_VART_CODE chooses the record shown.
            objPage.Open("ZZLiveBlock=VIEWER&lnk_ZNVARTBM_VART_CODE=C");
            Assert.Equal("C", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.DoesNotContain("Security code 1", objPage.Html);
            // A post keeps its own code whatever lnk_ says; past C, VIEWER's security right reaches nothing.
            Assert.Equal("C", objPage.Click("Next</button>", "lnk_ZNVARTBM_VART_CODE", "A").Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Contains("VART_CODE DataEOF", objPage.Html);
        }

        [Fact]
        public void Buttons_BrowseSearchTheGridAndPickARow_AndTheTabKeepsRecordAndSearch()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN");
            Assert.Equal("B", objPage.Click("Next</button>").Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Equal("C", objPage.Click("Last</button>").Value("Txt_ZNVARTBM_VART_CODE"));
            // Next from C keeps C and shows DataEOF in the page.
            Assert.Contains("DataEOF", objPage.Click("Next</button>").Html);
            // "ta" stands in the names of B and D only; the grid's search keeps the record on screen.
            objPage.Click("Search</button>", "Wxf_ColumnName1", "VART_NAME01", "Wxf_Value1", "ta");
            Assert.Equal("C", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.DoesNotContain("<td>A</td>", objPage.Html);
            Assert.DoesNotContain("<td>C</td>", objPage.Html);
            // The pattern runs on into the next cell, so it picks the Pick button of the row whose
            // code is B.
            Assert.Equal("B", objPage.Click("Pick</button>\\s*</td><td>B</td>").Value("Txt_ZNVARTBM_VART_CODE"));
            // The tab puts back the search that ran, not what was typed since.
            objPage.Click("UID02153A</button>", "Txt_ZNVARTBM_VART_CODE", "", "Wxf_Value1", "");
            // This post blanked the code and the search text, yet B with value 2 comes back, along
            // with ta and its filtered grid.
            Assert.Equal("B", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Equal("2", objPage.Value("Txt_ZNVARTBM_VART_VALUE"));
            Assert.Equal("ta", objPage.Value("Wxf_Value1"));
            Assert.DoesNotContain("<td>C</td>", objPage.Html);
        }

        [Fact]
        public void Lookup_ByOneColumnOrByAnyColumn_ShowsTheFirstMatch()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN");
            // Txt_Quick_Field names the column searched; 2 matches B's VART_VALUE.
            objPage.Click("Lookup</button>", "Txt_Quick_Lookup", "2", "Txt_Quick_Field", "ZNVARTBM.VART_VALUE");
            Assert.Equal("B", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            // "amm" stands only in C's name.
            objPage.Click("Lookup</button>", "Txt_Quick_Lookup", "amm", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN");
            Assert.Equal("C", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            // "eta" is in B's name but in no code, so the page stays on C.
            objPage.Click("Lookup</button>", "Txt_Quick_Lookup", "eta", "Txt_Quick_Field", "ZNVARTBM.VART_CODE");
            Assert.Equal("C", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
        }

        [Fact]
        public void TheTabAfterALookup_PutsItsTextAndColumnBack()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN");
            // The lookup runs with gam on the name column. The tab button is then posted with the
            // lookup text cleared and another column chosen.
            objPage.Click("Lookup</button>", "Txt_Quick_Lookup", "gam", "Txt_Quick_Field", "ZNVARTBM.VART_NAME01");
            objPage.Click("UID02153A</button>", "Txt_Quick_Lookup", "", "Txt_Quick_Field", "ZNVARTBM.VART_CODE");
            // Both the text and the column come back from the lookup that ran, and the record
            // stays on C.
            Assert.Equal("gam", objPage.Value("Txt_Quick_Lookup"));
            Assert.Contains("<option value=\"ZNVARTBM.VART_NAME01\" selected>", objPage.Html);
            Assert.Equal("C", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
        }

        [Fact]
        public void NewThenSave_AddsTheVariableAndShowsIt()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN");
            // New blanks the code and shows ACTIVE_BIT checked.
            objPage.Click("New</button>");
            Assert.Equal("", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Contains("name=\"Txt_ZNVARTBM_ACTIVE_BIT\" value=\"True\" checked>", objPage.Html);
            // Passing null for the checkbox ends as ACTIVE_BIT 0 in the table, though New had
            // shown it checked.
            objPage.Click("Save</button>", "Txt_ZNVARTBM_VART_CODE", "N", "Txt_ZNVARTBM_VART_VALUE", "42", "Txt_ZNVARTBM_ACTIVE_BIT", null);
            Assert.Equal("N", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Contains("Added by: ADMIN", objPage.Html);
            Assert.Equal("42|0", Db.Scalar("SELECT VART_VALUE || '|' || ACTIVE_BIT FROM ZNVARTBM WHERE VART_CODE = 'N'"));
            // A second New then Save with the existing code A shows DataExist on the page.
            Assert.Contains("VART_CODE DataExist", objPage.Click("New</button>").Click("Save</button>", "Txt_ZNVARTBM_VART_CODE", "A").Html);
        }

        [Fact]
        public void EditThenSave_UpdatesTheVariable()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN&lnk_ZNVARTBM_VART_CODE=B");
            // Edit renders VART_VALUE as an input holding its current value 2.
            objPage.Click("Edit</button>");
            Assert.Contains("name=\"Txt_ZNVARTBM_VART_VALUE\" value=\"2\" size=\"20\">", objPage.Html);
            // Only the value is overridden. The page then shows the change user, and the table
            // holds two.
            objPage.Click("Save</button>", "Txt_ZNVARTBM_VART_VALUE", "two");
            Assert.Contains("Changed by: ADMIN", objPage.Html);
            Assert.Equal("two", Db.Scalar("SELECT VART_VALUE FROM ZNVARTBM WHERE VART_CODE = 'B'"));
        }

        [Fact]
        public void Delete_RemovesTheVariableAndShowsTheNext()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN&lnk_ZNVARTBM_VART_CODE=B");
            // After B is deleted, the page moves on to C, the record that followed it.
            Assert.Equal("C", objPage.Click("Delete</button>").Value("Txt_ZNVARTBM_VART_CODE"));
            Assert.Equal(0L, Db.Scalar("SELECT count(*) FROM ZNVARTBM WHERE VART_CODE = 'B'"));
        }

        [Fact]
        public void AnotherEvent_RunsTheUserDefinedAction()
        {
            Browser objPage = Open("ZZLiveBlock=ADMIN");
            // A post whose ZZEventArgs is PRINT,LABEL with status UPDATE keeps the typed value and
            // ends with an empty exception list.
            objPage.Open("ZZLiveBlock=ADMIN&IsPostBack=True&ZZEventArgs=PRINT,LABEL&ZZEventStatus=UPDATE&Txt_ZNVARTBM_VART_CODE=A&Txt_ZNVARTBM_VART_VALUE=typed");
            Assert.Contains("name=\"Txt_ZNVARTBM_VART_VALUE\" value=\"typed\" size=\"20\">", objPage.Html);
            // Carriage returns are stripped so the check holds for either line ending.
            Assert.Contains("<ul class=\"exceptions\">\n</ul>", objPage.Html.Replace("\r", ""));
        }

        [Fact]
        public void AUserWithoutTheRight_SeesNotAccessRight()
        {
            Browser objPage = Open("ZZLiveBlock=GUEST");
            // With no ZZDOCSRIGHT row for GUEST, the page shows NotAccessRight, no Pick buttons
            // and an empty code.
            Assert.Contains("<li>UID02153A NotAccessRight </li>", objPage.Html);
            Assert.DoesNotContain("Pick</button>", objPage.Html);
            Assert.Equal("", objPage.Value("Txt_ZNVARTBM_VART_CODE"));
        }
    }
}

 /*
  * Builds and drives the web view for the UID02153A panel, which edits records with a code, value,
  * name and active flag and lists them in a grid. Call OnInit first: it reads the request's status
  * data, opens the StreamContext that every helper shares, and assembles a Window holding the tab
  * panels, a quick lookup, an XForm of fixed and custom-defined fields, optional security and
  * audit captions, and a paged grid. setValue copies the form controls into the UID02153AE entity
  * and getValue copies the entity back into the controls. Render runs last: it builds the toolbar,
  * pushes the current view status and stage into the shared status data, the window and the grid,
  * and writes the window's HTML.
  */
 using System;
 using System.IO;
 using System.Web;
 using System.Web.UI;
 using System.Data;
 using System.Collections.Generic;
 using Ixlelin.Framework;
 using Ixlelin.Framework.UI;
 using Ixlelin.Framework.Util;
 using Ixlelin.Framework.Business;
 using Dot.StreamObject;
 namespace Ixlelin.UserPanel
 {
     public class UID02153AV
     {
         /// <summary>
         /// Used as the source tag for the ZZTrace.Debug call in OnInit.
         /// </summary>
         const string 	ZFILE_NAME 	= "UID02153AV";
         //--------------------- Default IXLELIN_EDITION is "MIN"
         const string 	IXLELIN_EDITION 	= "MIN";
 		//-Escape code-
 		XForm 	oXForm;
         //------------------------------DB Context
         /// <summary>
         /// ----------------SQL Transaction
         /// </summary>
         StreamContext 	Trans;
 		//-Escape code-
 		WebPanels objWebPanels = new WebPanels();
 		XEventArgs objXEventArgs = new XEventArgs();
 		/// <summary>
 		/// Gets the shared transaction in OnInit; its AccessRight result decides whether the
 		/// security and audit captions are put on the form.
 		/// </summary>
 		ZZDocsPermission	_DocsPermission	= new ZZDocsPermission();
 		/// <summary>
 		/// Per-request status bag. OnInit loads it from the HttpContext, and setValue, OnInit and
 		/// Render read and write it by key. Setting it as the window's WindowsStatus in Render
 		/// carries the updated view status and stage along with the window.
 		/// </summary>
 		XStatus 		_STATUS_DATA 	= new XStatus();
 		//-Escape code-
 
 		WebLookup 	objWebLookup 	= new WebLookup();
 		WebOption 	objWebOption 	= new WebOption();
 
 		//. Define Internal Object here
 		Window 		oWindow 	= new Window();
 
 		WebBTNS 	objWebBTNS 	= new WebBTNS();
 
 		/// <summary>
 		/// The grid of records. OnInit sets it to show 15 rows per page from query QID02153A, and
 		/// Render refreshes its view status and stage before the window renders.
 		/// </summary>
 		WebCellsPanel 	_WebCellsPanel 	= new WebCellsPanel();
 //-Escape code-
         WebCaption	objZNVARTBM_USECURITY_CODE1 	= new WebCaption();
         /// <summary>
         /// The six security codes, the rights value, the stage and the add/change audit fields are
         /// read-only captions. getValue always fills them, but OnInit puts them on the form only
         /// when the logon holds the SECURITY_CODE access right.
         /// </summary>
         WebCaption	objZNVARTBM_USECURITY_CODE2 	= new WebCaption();
         WebCaption	objZNVARTBM_USECURITY_CODE3 	= new WebCaption();
         WebCaption	objZNVARTBM_USECURITY_CODE4 	= new WebCaption();
         WebCaption	objZNVARTBM_USECURITY_CODE5 	= new WebCaption();
         WebCaption	objZNVARTBM_USECURITY_CODE6 	= new WebCaption();
         WebCaption	objZNVARTBM_UZADD_DATE 	= new WebCaption();
         WebCaption	objZNVARTBM_UZADD_USER 	= new WebCaption();
         WebCaption	objZNVARTBM_UZCHG_DATE 	= new WebCaption();
         WebCaption	objZNVARTBM_UZCHG_USER 	= new WebCaption();
         WebCaption	objZNVARTBM_USECURITY_RIGHT 	= new WebCaption();
         WebCaption	objZNVARTBM_USTAGE_CODE 	= new WebCaption();
         /// <summary>
         /// Hidden box placed on the form by OnInit with status HIDDEN and index 102002, so its
         /// ordering number is below every fixed editable field.
         /// </summary>
         WebHideBox	objDATA_VFS_UXDIR_CODE 	= new WebHideBox();
         /// <summary>
         /// Always shown, through AuthObject. OnInit sets its text to UID_CODE, so it displays the
         /// panel code instead of any entity value.
         /// </summary>
         WebCaption	objZNVARTBM_XUID_CODE 	= new WebCaption();
 		//-Escape code-
 
 		List<AComponent> _ZZCDFElect 	= new List<AComponent>();
 		// Escape Code
 
         //------------------------------Bridge Exception
         public List<LogisticException> Exceptions = new List<LogisticException>();
 		//-Escape code-
 		string 		_ATVT_CODE 	= "";// Escape Code
         /// <summary>
         /// Panel code that keys captions, tab, options, dependencies, custom fields, toolbar and
         /// status data. OnInit assigns the same value again before first use.
         /// </summary>
         string 		UID_CODE 	= "UID02153A";
         string 		_DbName 	= "";
 		//-Escape code-
 		string 		_DATA_STATUS 	= "NONE";
 		/// <summary>
 		/// Filled by OnInit from status data. If that is empty, OnInit falls back to the language
 		/// that the live-session manager gives for the live block.
 		/// </summary>
 		string 		_LOGON_LANG 	= "";
 		//-Escape code-
 		string 		_ZZLiveBlock 	= "";
 		string 		_ZZEventOpts 	= "";
 		string 		_ZZVIEW_STATUS_CODE 	= "";
 		string 		_ZZVIEW_STAGEU_CODE 	= "";
 		string 		_ZZEventStatus 	= "";
 		string 		_ZZEventStage 	= "";
 		string 		_ZZEventArgs 	= "";
 
 		string 		_ZZLOGON_ID 	= "";
 		//-Escape code-
 		XConvert 	_Convert 	= new XConvert();
 		ZZCaptions 	_Captions 	= new ZZCaptions();
 		//-Escape code-
 		UID02153AE 	_UID02153AEntity 	= new UID02153AE();
 
         /// <summary>
         /// The four editable controls bound to the entity by setValue and getValue. OnInit names,
         /// sizes, captions and orders them on the form.
         /// </summary>
         WebTextBox	objZNVARTBM_VART_CODE 	= new WebTextBox();
         WebTextBox	objZNVARTBM_VART_VALUE 	= new WebTextBox();
         WebTextBox	objZNVARTBM_VART_NAME01 	= new WebTextBox();
         WebCheckBox	objZNVARTBM_ACTIVE_BIT 	= new WebCheckBox();
		//-Escape code-
         public UID02153AV() 
         {
         }
 
         // Call by Entity for populating Entity into webform
 		//-Escape code-
 		// Object Implement
 		// Rule Based
         public  void setValue()
         {
             // The code comes from the text box. On a request whose IsPostBack status is empty, a
             // non-empty lnk_ZNVARTBM_VART_CODE request value overrides it. For example, opening
             // the page with that parameter set to ABC yields VART_CODE ABC, whatever the box
             // holds.
             _UID02153AEntity.VART_CODE = _Convert.ToString(objZNVARTBM_VART_CODE.Text);
             // _STATUS_DATA is loaded from the request in OnInit, so this check relies on OnInit
             // having run first.
             if (_STATUS_DATA["IsPostBack"] == "")
             {
                 if( ZZGeneral.XRequest("lnk_ZNVARTBM_VART_CODE") != "")
                 {
                   _UID02153AEntity.VART_CODE = ZZGeneral.XRequest("lnk_ZNVARTBM_VART_CODE");  
                 }
             }
             _UID02153AEntity.VART_VALUE = _Convert.ToString(objZNVARTBM_VART_VALUE.Text);
             _UID02153AEntity.VART_NAME01 = _Convert.ToString(objZNVARTBM_VART_NAME01.Text);
             // The flag travels as check-box text. getValue writes the bool back through ToString,
             // and this line parses that text with the shared converter.
             _UID02153AEntity.ACTIVE_BIT = _Convert.ToBoolean(objZNVARTBM_ACTIVE_BIT.Text);
         }
 		//-Escape code-
         public  void getValue()
         {
 			// Also copies the code into the UID02153A panel under key XVART_CODE. This writes to
 			// whichever panel set objWebPanels holds; OnInit replaces it with the tab's panels.
 			objWebPanels["UID02153A", "XVART_CODE"] = _Convert.ToString(_UID02153AEntity.VART_CODE);
 
             objZNVARTBM_VART_CODE.Text = _Convert.ToString(_UID02153AEntity.VART_CODE);
             objZNVARTBM_VART_VALUE.Text = _Convert.ToString(_UID02153AEntity.VART_VALUE);
             objZNVARTBM_VART_NAME01.Text = _Convert.ToString(_UID02153AEntity.VART_NAME01);
             objZNVARTBM_ACTIVE_BIT.Text = _Convert.ToString(_UID02153AEntity.ACTIVE_BIT);
 
             // The audit and security values are copied straight into the captions with no
             // conversion. The rights value is the only one turned to text with ToString.
             objZNVARTBM_USECURITY_CODE1.Text = _UID02153AEntity.USECURITY_CODE1;
             objZNVARTBM_USECURITY_CODE2.Text = _UID02153AEntity.USECURITY_CODE2;
             objZNVARTBM_USECURITY_CODE3.Text = _UID02153AEntity.USECURITY_CODE3;
             objZNVARTBM_USECURITY_CODE4.Text = _UID02153AEntity.USECURITY_CODE4;
             objZNVARTBM_USECURITY_CODE5.Text = _UID02153AEntity.USECURITY_CODE5;
             objZNVARTBM_USECURITY_CODE6.Text = _UID02153AEntity.USECURITY_CODE6;
             objZNVARTBM_USECURITY_RIGHT.Text = _UID02153AEntity.USECURITY_RIGHT.ToString();
             objZNVARTBM_UZADD_DATE.Text = _UID02153AEntity.UZADD_DATE;
             objZNVARTBM_UZADD_USER.Text = _UID02153AEntity.UZADD_USER;
             objZNVARTBM_UZCHG_DATE.Text = _UID02153AEntity.UZCHG_DATE;
             objZNVARTBM_UZCHG_USER.Text = _UID02153AEntity.UZCHG_USER;
         }
 		//-Escape code-
         public void OnInit(HttpContext objHttpContext)
         {
             // Sets the panel code before anything reads it. Every later helper, and the status
             // keys ZZXUID_CODE and ZZUSQL_CODE, take their code from here.
             UID_CODE = "UID02153A";
             // Goes through the DbName property. The StreamContext and every helper below open
             // against this name, so this replaces any value set from outside before OnInit.
             DbName = ZZGeneral.DbName();
 			//-Escape code-
 
             _STATUS_DATA.OnInit(objHttpContext);
 
             _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
             _STATUS_DATA["ZZUSQL_CODE"] = "QID02153A";
 
             // Copies the request's event, language, live block and view status and stage into the
             // matching properties. The live block must be set before the logon lookup below.
             ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
             ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
             LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
             ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
             ZZEventStage = _STATUS_DATA["ZZEventStage"];
             ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
             ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
             ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
 
             // One transaction for the whole request. It is handed to the converter, permissions,
             // tab, window, settings, lookup, option, dependency, custom-field, toolbar and button
             // helpers, so all of them share it.
             Trans = new StreamContext(DbName);
 			//-Escape code-
 
             ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
 
             XLiveManagement objXLiveMan =  XLiveManagement.getInstance();
             objXLiveMan.DbName = DbName;
             // The logon ID is taken from the live block and later decides the SECURITY_CODE
             // access check.
             ZZLOGON_ID = objXLiveMan.ZZLOGON_ID(ZZLiveBlock);
             if(LOGON_LANG == "") LOGON_LANG = objXLiveMan.LOGON_LANG(ZZLiveBlock );
             //.........................................
 
             _Convert.ZZLiveBlock = ZZLiveBlock;
             _Convert.Trans = Trans;
 
 			//-Escape code-
             _Captions = new ZZCaptions();
             // LoadCaption runs after the database name is set. Every Caption lookup below relies
             // on captions already being loaded.
             _Captions.DbName = DbName;
 			//-Escape code-
 			
             _DocsPermission.Trans = Trans;
 
 
             //------------------------Page Creation
             // Check Security
             // XForm
 
             dbTab oTab = new dbTab();
 
             // The tab is created from the panel code. Its Panels then replace objWebPanels, and
             // those panels are what the window, getValue and Render use.
             oTab.UID_CODE = UID_CODE;
 			//-Escape code-
 
             oTab.Trans = Trans;
 			//-Escape code-
             oTab.Create();
 			//-Escape code-
   			//-Escape code-
             objWebPanels = oTab.Panels;
 
             //--------------------------Visual Data Definitioning
 			//-Escape code-
 
             oWindow.AddPanels(objWebPanels);
 
             oWindow.Trans = Trans;
 			//-Escape code-
             oWindow.ZZLiveBlock = ZZLiveBlock;
 			//-Escape code-
             oWindow.LOGON_LANG = LOGON_LANG;
 
             ZZSetting oSetting = new ZZSetting();
             oSetting.Trans = Trans;
             // Loads the captions for this database before the lookup options and fields ask for
             // labels.
             _Captions.LoadCaption();
 
 			//-Escape code-
 
             objWebOption.Name = "Txt_Quick_Field";
             // The quick-lookup option list starts in VIEW status.
             objWebOption.STATUS_CODE = "VIEW";
             objWebOption.VIEW_STATUS_CODE = "VIEW"; // Escape Code
 
             // When the ZZLOOKUP_ANY_COLUMN setting is true, an extra "any column" choice is added
             // first and the option list's STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN.
             // Otherwise it stays in VIEW with only the three column choices below.
             bool blnMultiColumn = oSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
 
             if (blnMultiColumn)
             {
                 objWebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                 objWebOption.STATUS_CODE = "HIDDEN";
                 objWebOption.VIEW_STAGEU_CODE = "HIDDEN";
             }
 
 			//-Escape code-
             objWebOption.Add("ZNVARTBM.VART_CODE", _Captions.Caption(UID_CODE, "lbl_VART_CODE"));
 			//-Escape code-
 			//-Escape code-
             objWebOption.Add("ZNVARTBM.VART_VALUE", _Captions.Caption(UID_CODE, "lbl_VART_VALUE"));
 			//-Escape code-
             objWebOption.Add("ZNVARTBM.VART_NAME01", _Captions.Caption(UID_CODE, "lbl_VART_NAME01"));
 			//-Escape code-
 
 			//-Escape code-
 			//-Escape code-
             objWebLookup.UGET_CODE = "QDD02153A";
             // The lookup runs query definition QDD02153A on the shared transaction, using the
             // column choices built above.
             objWebLookup.Trans = Trans;
             objWebLookup.DbName = DbName;
 
 			//-Escape code-
 			//-Escape code-
             objWebLookup.XWebOption = objWebOption;
 
             // The lookup is attached to the window before the form, so the window holds it when
             // OnInit runs at the end.
             oWindow.AddLookUp(objWebLookup);
 
 			//-Escape code-
 			//-Escape code-
             XOption oxOption = new XOption();
 			//-Escape code-
 
             oxOption.UID_CODE = UID_CODE;
 			//-Escape code-
             oxOption.Trans = Trans;
 			//-Escape code-
 			//-Escape code-
             XDepend oxDepend = new XDepend();
             // The dependency and custom-field helpers are keyed by the panel code and share the
             // transaction. oZZCDF runs after the fixed fields are added and oxDepend after the
             // form is complete.
             oxDepend.UID_CODE = UID_CODE;
 
 			//-Escape code-
             oxDepend.Trans = Trans;
 			//-Escape code-
 			//-Escape code-
             ZZCDF oZZCDF = new ZZCDF();
             oZZCDF.UID_CODE = UID_CODE;
 
 			//-Escape code-
             oZZCDF.Trans = Trans;
 
             //--- Construct Web Form
 			//-Escape code-
             oXForm = new XForm();
             // The form that collects the fixed fields, the custom fields, the permission-gated
             // captions and the hidden box.
             oXForm.UID_CODE = UID_CODE;
             oXForm.DbName = DbName;
 			//-Escape code-
 
             //*****---Tab 1  BEGIN
             objZNVARTBM_VART_CODE.Name = "Txt_ZNVARTBM_VART_CODE";
             objZNVARTBM_VART_CODE.OnBlurEvents = "";
             objZNVARTBM_VART_CODE.Length = 20;
             objZNVARTBM_VART_CODE.Height = 0;
             objZNVARTBM_VART_CODE.Decimal_Point = 0;
             // The code field lists ADDNEW alone in its STATUS_CODE, while the value, name and
             // active fields list ADDNEW,UPDATE. It is also one of the two compulsory fixed
             // fields, together with the active flag.
             objZNVARTBM_VART_CODE.STATUS_CODE = "ADDNEW";
             objZNVARTBM_VART_CODE.Compulsory = true;
             objZNVARTBM_VART_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_VART_CODE");
             objZNVARTBM_VART_CODE.COLSPAN = 1;
             objZNVARTBM_VART_CODE.ROWSPAN = 1;
             // Index values order the fields: code 105000, value 106000, name 107000 and active
             // 111000. Custom fields take their ORDINAL into the same numbering.
             objZNVARTBM_VART_CODE.Index = 105000;
             objZNVARTBM_VART_CODE.NEW_LINE = true;
             objZNVARTBM_VART_CODE.NEW_CELL = true;
             objZNVARTBM_VART_CODE.LINE_REVEAL = false;
             oXForm.AddObject(objZNVARTBM_VART_CODE);
 
             objZNVARTBM_VART_VALUE.Name = "Txt_ZNVARTBM_VART_VALUE";
             objZNVARTBM_VART_VALUE.OnBlurEvents = "";
             objZNVARTBM_VART_VALUE.Length = 20;
             objZNVARTBM_VART_VALUE.Height = 0;
             objZNVARTBM_VART_VALUE.Decimal_Point = 0;
             objZNVARTBM_VART_VALUE.STATUS_CODE = "ADDNEW,UPDATE";
             objZNVARTBM_VART_VALUE.Compulsory = false;
             objZNVARTBM_VART_VALUE.Caption = _Captions.Caption(UID_CODE, "lbl_VART_VALUE");
             objZNVARTBM_VART_VALUE.COLSPAN = 1;
             objZNVARTBM_VART_VALUE.ROWSPAN = 1;
             objZNVARTBM_VART_VALUE.Index = 106000;
             objZNVARTBM_VART_VALUE.NEW_LINE = true;
             objZNVARTBM_VART_VALUE.NEW_CELL = true;
             objZNVARTBM_VART_VALUE.LINE_REVEAL = false;
             oXForm.AddObject(objZNVARTBM_VART_VALUE);
 
             objZNVARTBM_VART_NAME01.Name = "Txt_ZNVARTBM_VART_NAME01";
             objZNVARTBM_VART_NAME01.OnBlurEvents = "";
             // The name allows 40 characters; the code and value allow 20 each.
             objZNVARTBM_VART_NAME01.Length = 40;
             objZNVARTBM_VART_NAME01.Height = 0;
             objZNVARTBM_VART_NAME01.Decimal_Point = 0;
             objZNVARTBM_VART_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
             objZNVARTBM_VART_NAME01.Compulsory = false;
             objZNVARTBM_VART_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VART_NAME01");
             objZNVARTBM_VART_NAME01.COLSPAN = 1;
             objZNVARTBM_VART_NAME01.ROWSPAN = 1;
             objZNVARTBM_VART_NAME01.Index = 107000;
             objZNVARTBM_VART_NAME01.NEW_LINE = true;
             objZNVARTBM_VART_NAME01.NEW_CELL = true;
             objZNVARTBM_VART_NAME01.LINE_REVEAL = false;
             oXForm.AddObject(objZNVARTBM_VART_NAME01);
 
             objZNVARTBM_ACTIVE_BIT.Name = "Txt_ZNVARTBM_ACTIVE_BIT";
             objZNVARTBM_ACTIVE_BIT.OnBlurEvents = "";
             objZNVARTBM_ACTIVE_BIT.Length = 0;
             objZNVARTBM_ACTIVE_BIT.Height = 0;
             objZNVARTBM_ACTIVE_BIT.Decimal_Point = 0;
             objZNVARTBM_ACTIVE_BIT.STATUS_CODE = "ADDNEW,UPDATE";
             objZNVARTBM_ACTIVE_BIT.Compulsory = true;
             objZNVARTBM_ACTIVE_BIT.Caption = _Captions.Caption(UID_CODE, "lbl_ACTIVE_BIT");
             objZNVARTBM_ACTIVE_BIT.COLSPAN = 1;
             objZNVARTBM_ACTIVE_BIT.ROWSPAN = 1;
             objZNVARTBM_ACTIVE_BIT.Index = 111000;
             objZNVARTBM_ACTIVE_BIT.NEW_LINE = true;
             objZNVARTBM_ACTIVE_BIT.NEW_CELL = true;
             objZNVARTBM_ACTIVE_BIT.LINE_REVEAL = false;
             oXForm.AddObject(objZNVARTBM_ACTIVE_BIT);
 
             // Loads the custom-defined field rows that the loop below turns into controls.
             oZZCDF.Process();
 
             AComponent objWebCDF;
             foreach (VContexts objCDFContext in oZZCDF.ZZCDFS)
             {
                 // The control type follows CDF_TP_CODE: D gives a date box, L a check box and N a
                 // float box. Any other code, empty included, gives a text box.
                 if (objCDFContext.getValue("CDF_TP_CODE") == "D")
                 {
                     objWebCDF = new WebDateBox();
                 }
                 else if (objCDFContext.getValue("CDF_TP_CODE") == "L")
                 {
                     objWebCDF = new WebCheckBox();
                 }
                 else if (objCDFContext.getValue("CDF_TP_CODE") == "N")
                 {
                     objWebCDF = new WebFloatBox();
                 }
                 else
                 {
                     objWebCDF = new WebTextBox();
                 }
 
                 // The name is built from CDF_CODE. For example, a row with CDF_CODE X1 and type N
                 // becomes a WebFloatBox named Txt_CDF_X1.
                 objWebCDF.Name = "Txt_CDF_" + objCDFContext.getValue("CDF_CODE");
                 objWebCDF.Length = objCDFContext.getInteger("CDF_LENGTH");
                 objWebCDF.Height = 1;
                 objWebCDF.Decimal_Point = objCDFContext.getInteger("DECIMAL_POINT");
                 objWebCDF.STATUS_CODE = objCDFContext.getValue("STATUS_CODE");
                 // A column that allows nulls gives an optional field; a non-nullable column makes
                 // the field compulsory.
                 objWebCDF.Compulsory = !objCDFContext.getBoolean("COLUMN_NULLABLE");
                 // A non-empty LABEL_ID is looked up as a caption. With an empty LABEL_ID, the raw
                 // CDF_NAME01 text is used.
                 if (objCDFContext.getValue("LABEL_ID") != "")
                 {
                     objWebCDF.Caption = _Captions.Caption(UID_CODE, objCDFContext.getValue("LABEL_ID"));
                 }
                 else
                 {
                     objWebCDF.Caption = objCDFContext.getValue("CDF_NAME01");
                 }
                 objWebCDF.COLSPAN = 1;
                 objWebCDF.ROWSPAN = 1;
 
                 objWebCDF.Index = objCDFContext.getInteger("ORDINAL"); 
                 objWebCDF.NEW_LINE = true;
                 objWebCDF.NEW_CELL = true;
                 objWebCDF.LINE_REVEAL = false;
                 // Each custom control goes both into _ZZCDFElect and onto the form.
                 _ZZCDFElect.Add(objWebCDF);
                 oXForm.AddObject(objWebCDF);
             }
 
             // The six security codes, the rights value, the stage and the audit fields are added
             // only when the logon holds this right. Without it they stay off the form, even
             // though getValue still fills their text.
             if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
             {
 
                 // NEW_LINE is set on codes 1, 3 and 5 only, which puts the codes two to a line.
                 // The rights value and the stage share a line too, because the stage sets
                 // NEW_LINE false.
                 objZNVARTBM_USECURITY_CODE1.NEW_LINE = true;
                 objZNVARTBM_USECURITY_CODE1.Name = "Txt_ZNVARTBM_USECURITY_CODE1";
                 objZNVARTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE1);
                 objZNVARTBM_USECURITY_CODE2.Name = "Txt_ZNVARTBM_USECURITY_CODE2";
                 objZNVARTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE2);
                 objZNVARTBM_USECURITY_CODE3.NEW_LINE = true;
                 objZNVARTBM_USECURITY_CODE3.Name = "Txt_ZNVARTBM_USECURITY_CODE3";
                 objZNVARTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE3);
                 objZNVARTBM_USECURITY_CODE4.Name = "Txt_ZNVARTBM_USECURITY_CODE4";
                 objZNVARTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE4);
                 objZNVARTBM_USECURITY_CODE5.NEW_LINE = true;
                 objZNVARTBM_USECURITY_CODE5.Name = "Txt_ZNVARTBM_USECURITY_CODE5";
                 objZNVARTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE5);
                 objZNVARTBM_USECURITY_CODE6.Name = "Txt_ZNVARTBM_USECURITY_CODE6";
                 objZNVARTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_CODE6);
                 objZNVARTBM_USECURITY_RIGHT.NEW_LINE = true;
                 objZNVARTBM_USECURITY_RIGHT.Name = "Txt_ZNVARTBM_USECURITY_RIGHT";
                 objZNVARTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                 oXForm.AuthObject(objZNVARTBM_USECURITY_RIGHT);
                 objZNVARTBM_USTAGE_CODE.NEW_LINE = false;
                 objZNVARTBM_USTAGE_CODE.Name = "Txt_ZNVARTBM_USTAGE_CODE";
                 objZNVARTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                 oXForm.AuthObject(objZNVARTBM_USTAGE_CODE);
                 // Add date and add user share one line, and change date and change user share the
                 // next.
                 objZNVARTBM_UZADD_DATE.NEW_LINE = true;
                 objZNVARTBM_UZADD_DATE.Name = "Txt_ZNVARTBM_UZADD_DATE";
                 objZNVARTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                 oXForm.AuthObject(objZNVARTBM_UZADD_DATE);
                 objZNVARTBM_UZADD_USER.Name = "Txt_ZNVARTBM_UZADD_USER";
                 objZNVARTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                 oXForm.AuthObject(objZNVARTBM_UZADD_USER);
                 objZNVARTBM_UZCHG_DATE.NEW_LINE = true;
                 objZNVARTBM_UZCHG_DATE.Name = "Txt_ZNVARTBM_UZCHG_DATE";
                 objZNVARTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                 oXForm.AuthObject(objZNVARTBM_UZCHG_DATE);
                 objZNVARTBM_UZCHG_USER.Name = "Txt_ZNVARTBM_UZCHG_USER";
                 objZNVARTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                 oXForm.AuthObject(objZNVARTBM_UZCHG_USER);
             }
 			//-Escape code-
 
             objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
             objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
             objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
             objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
             objDATA_VFS_UXDIR_CODE.Index = 102002;
             // Placed on the form with HIDDEN status. Unlike the captions above, it does not
             // depend on the access right.
             objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
 
             oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
 
 
             objZNVARTBM_XUID_CODE.NEW_LINE = true;
             objZNVARTBM_XUID_CODE.Name =  "Txt_ZNVARTBM_XUID_CODE";
             objZNVARTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
             objZNVARTBM_XUID_CODE.Text = UID_CODE;
             oXForm.AuthObject(objZNVARTBM_XUID_CODE);
 
 
 
             // Fix Object
 			//-Escape code-
             // Help
 			//-Escape code-
             _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
 
             // Dependencies are processed after every field is on the form, and the result is
             // handed to the form.
             oxDepend.Process();
 
             oXForm.AddXDepend(oxDepend.Depends);
  			//-Escape code-
             oWindow.AddWebForm(oXForm);
 
             // The grid gets the edition constant, the panel code and the same query code stored
             // under ZZUSQL_CODE. Its OnInit runs before WxfLook_Up is set.
             _WebCellsPanel.ZZMUKI_EDITION 	= IXLELIN_EDITION;
             _WebCellsPanel.Name  = "Wxf";
             _WebCellsPanel.UID_CODE      = UID_CODE;
             _WebCellsPanel.USQL_CODE     = "QID02153A";
             _WebCellsPanel.STATUS_CODE   = "VIEW";
             _WebCellsPanel.IsRender      = true;
             _WebCellsPanel.PageSize      = 15;
 
             _WebCellsPanel.OnInit(objHttpContext);
             _WebCellsPanel.WxfLook_Up    = true;
             // The grid is attached to the window only when its query code is non-empty, and this
             // is checked after the grid's own OnInit.
             if(_WebCellsPanel.USQL_CODE != "")
             {
                 oWindow.AddWxfPanel(_WebCellsPanel);
             }
 			//-Escape code-
 			//-Escape code-
 			//-Escape code-
             oWindow.DbName = DbName;
 			//-Escape code-
             oWindow.OnInit(objHttpContext);
  			//-Escape code-
         }
 		//-Escape code-
         public void Render(HtmlTextWriter objTextWriter)
         {
             // Reads the grid's VIEW_STATUS, which is only meaningful after OnInit has initialised
             // the grid. The stage stored next comes from status data loaded in OnInit.
             objWebPanels.setValue("UID02153A", "view_status", _WebCellsPanel.VIEW_STATUS);
             objWebPanels["UID02153A", "stage"] = ZZVIEW_STAGEU_CODE;
 
             dbToolbar oToolbar = new dbToolbar();
             // The toolbar is built from button set UPDATE; and the current DATA_STATUS, which
             // starts as NONE. Its buttons become objWebBTNS, which the window receives below.
             oToolbar.BTNS_CODE = "UPDATE;";
             oToolbar.UID_CODE = UID_CODE;
             oToolbar.Trans = Trans;
             oToolbar.DATA_STATUS = DATA_STATUS;
             oToolbar.Process();
             objWebBTNS = oToolbar.XWebBTNS;
 
             ZZBTNS oBtn = new ZZBTNS();
 
             oBtn.BTNS_CODE = "UID02153A_FUNS;Basic_VFS";
             oBtn.UID_CODE = UID_CODE;
             oBtn.BTN_CLASS_CODE = "FUNS";
             oBtn.Trans = Trans;
             oBtn.Process();
             if (oBtn.BTNS != null)
             {
             }
 
             oBtn = new ZZBTNS();
             oBtn.BTNS_CODE = "ADVANCE;UID02153A";
             oBtn.UID_CODE = UID_CODE;
             oBtn.BTN_CLASS_CODE = "PRINT";
             oBtn.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
             oBtn.Trans = Trans;
             oBtn.Process();
             if (oBtn.BTNS != null)
             {
             }
 
             oWindow.AddToolBar(objWebBTNS);
 
             // The stage caption shows the current view stage.
             objZNVARTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
             // The view status and stage are written back into status data, then into the window
             // and the grid. This keeps all three in step with the values read in OnInit or set
             // since through the properties.
             _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE; 
             _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
             oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
 			//-Escape code-
             oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
 			//-Escape code-
 			//-Escape code-
             _WebCellsPanel.Trans = Trans;
             _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
 			//-Escape code-
             _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
 			//-Escape code-
 
             oWindow.WindowsStatus = _STATUS_DATA;
 			//-Escape code-
             oWindow.UID_CODE = "UID02153A";
             // Template is set to empty just before rendering.
             oWindow.Template = "";
 
 			//-Escape code-
             oWindow.Trans = Trans;
 
             // The window gets the same Exceptions list instance that the view exposes publicly,
             // then writes the page to the writer.
             oWindow.Exceptions 	= Exceptions;
             oWindow.Render(objTextWriter);
 
 			//-Escape code-
 			//-Escape code-
         }
 		//-Escape code-
 		//-Escape code-
         // Escape Function ., Escape Code
         #region Property

 		//-Escape code-
         /// <summary>
         /// -----------------Entity Value
         /// </summary>
         public UID02153AE Entity
         {
             set
             {
                 // Replacing the entity changes what setValue fills and what getValue shows.
                 _UID02153AEntity = value;
             }
             get
             {
                 return _UID02153AEntity;
             }      
         }
 		//-Escape code-
 
 		//-Escape code-
         /// <summary>
         /// -----------------xWeb_WIN.WebPanels
         /// </summary>
         public WebPanels ZZPanels
         {
             set
             {
                 // OnInit replaces this with the tab's panels, so a value set before OnInit is
                 // discarded.
                 objWebPanels = value;
             }
             get
             {
                 return objWebPanels;
             }
         }
 		//-Escape code-
         /// <summary>
         /// -----------------Quick Lookup
         /// </summary>
         public WebLookup ZZLookup
         {
             set
             {
                 // Replacing the lookup after OnInit has no effect on the window, which received
                 // the original object in OnInit.
                 objWebLookup = value;
             }
             get
             {
                 return objWebLookup;
             }
         }
         /// <summary>
         /// -----------------Quick Lookup Column
         /// </summary>
         public WebOption ZZOption
         {
             set
             {
                 objWebOption = value;
             }
             get
             {
                 return objWebOption;
             }
         }
         /// <summary>
         /// -----------------Grid Panel
         /// </summary>
         public WebCellsPanel ZZWxfPanel
         {
             set
             {
                 _WebCellsPanel = value;
             }
             get
             {
                 return _WebCellsPanel;
             }
         }
 		//-Escape code-
 		//-Escape code-
         /// <summary>
         /// -----------------Database Connection
         /// </summary>
         public string DbName
         {
             set
             {
                 // OnInit overwrites this with ZZGeneral.DbName() and uses that value for the
                 // transaction and every helper.
                 _DbName = value;
             }
             get
             {
                 return _DbName;
             }
         }
 		//-Escape code-
 		//-Escape code-
         /// <summary>
         /// LiveBlock
         /// </summary>
         public string ZZLiveBlock
         {
             set
             {
                 // OnInit sets this from status data and uses it to look up the logon ID and, if
                 // needed, the language, and also hands it to the converter and the window.
                 _ZZLiveBlock = value;
             }
             get
             {
                 return _ZZLiveBlock;
             }
         }
         /// <summary>
         /// Logon_ID
         /// </summary>
         public string ZZLOGON_ID
         {
             set
             {
                 // Set by OnInit from the live block and used there for the SECURITY_CODE access
                 // check.
                 _ZZLOGON_ID = value;
             }
             get
             {
                 return _ZZLOGON_ID;
             }
         }
         /// <summary>
         /// JavaScript  Event (not for apply)
         /// </summary>
         public string ZZEventOpts
         {
             set
             {
                 _ZZEventOpts = value;
             }
             get
             {
                 return _ZZEventOpts;
             }
         }
 		//-Escape code-
         /// <summary>
         /// ---- VIEW_STATUS_CODE
         /// </summary>
         public string ZZVIEW_STATUS_CODE
         {
             set
             {
                 // Read from status data in OnInit. Render writes it back to status data and
                 // passes it to the window and the grid.
                 _ZZVIEW_STATUS_CODE = value;
             }
             get
             {
                 return _ZZVIEW_STATUS_CODE;
             }
         }
 		//-Editable code-
         /// <summary>
         /// ---- VIEW_STAGEU_CODE
         /// </summary>
         public string ZZVIEW_STAGEU_CODE
         {
             set
             {
                 // Read from status data in OnInit. Render shows it in the stage caption, stores
                 // it back in status data and passes it to the window, the grid, the panels and
                 // the print buttons.
                 _ZZVIEW_STAGEU_CODE = value;
             }
             get
             {
                 return _ZZVIEW_STAGEU_CODE;
             }
         }
         /// <summary>
         /// Javascript Event Response Status
         /// </summary>
         public string ZZEventStatus
         {
             set
             {
                 _ZZEventStatus = value;
             }
             get
             {
                 return _ZZEventStatus;
             }
         }
         /// <summary>
         /// Javascript Event Response Stage
         /// </summary>
         public string ZZEventStage
         {
             set
             {
                 _ZZEventStage = value;
             }
             get
             {
                 return _ZZEventStage;
             }
         }
         /// <summary>
         /// Javascript Event Response Agrument
         /// </summary>
         public string ZZEventArgs
         {
             set
             {
                 _ZZEventArgs = value;
             }
             get
             {
                 return _ZZEventArgs;
             }
         }
 		//-Escape code-
         /// <summary>
         /// Language Status
         /// </summary>
         public string LOGON_LANG
         {
             set
             {
                 _LOGON_LANG = value;
             }
             get
             {
                 return _LOGON_LANG;
             }
         }
 		//-Escape code-
         // Attribut
         /// <summary>
         /// Transaction Master Code ---
         /// </summary>        
         public string ATVT_CODE
         {
              set
             {
                 _ATVT_CODE = value;
             }
 
             get
             {
                 return _ATVT_CODE;
             }
         }
         /// <summary>
         /// Skeleton DATA_STATUS Command
         /// </summary>      
         public string DATA_STATUS  
         {
              set
             {
                 // Starts as NONE and is handed to the toolbar in Render, so it must be set before
                 // Render to affect the toolbar.
                 _DATA_STATUS = value;
             }
 
             get
             {
                 return _DATA_STATUS ;
             }
         }
 	   #endregion // End Property
 		//-Escape code-
 		//-Escape code-
     }
 }

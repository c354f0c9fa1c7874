/*
 * Runs the UID02153A panel for one request. OnInit binds the view (UID02153AV), adopts its lookup,
 * option and cells controls, and copies its database name. Process opens a writable StreamContext,
 * hands it to the model (UID02153AM) and calls base.Process. Each handler passes the view's entity
 * to the matching model call and gets back a UID02153AE, and that result's Exceptions list decides
 * whether the view's entity is replaced. Default, update and add commit just before the swap,
 * while delete commits and then retrieves NEXT. Every handler ends by handing the result's
 * exceptions to the view.
 */
#region IXLELIN_TMPLATE_USING

using System;
using Dot.StreamObject;
using Dot.StreamObject.Providers;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Web.UI;
using Ixlelin.Framework.UI;
#endregion

namespace Ixlelin.UserPanel
{
    public partial class UID02153AUI : BaseAction
    {
        #region IXLELIN_INIT_UI_ENTITY
        private const string ZFILE_NAME = "UID02153AC";
        
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance lives for the whole action, so UDEF_CODE, Data entries and the fields
        /// OnUserDef sets carry over between handler calls on this object.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02153AM  _UID02153AM = new UID02153AM();

        /// <summary>
        /// These are only placeholders, because OnInit replaces all three with the view's controls;
        /// OnRetrieve must therefore run after OnInit to read or restore page state.
        /// </summary>
        private  WebLookup objWebLookup = new  WebLookup();
        private  WebOption objWebOption = new  WebOption();
        private WebCellsPanel  oWebWxfPanel = new WebCellsPanel();

        #endregion

        public UID02153AUI()
        {
        }

        #region IXLELIN_INIT_ACTION

        private ZZCaptions _Captions = new ZZCaptions();
        private  UID02153AV _UID02153AV = new  UID02153AV();
		
		/*↓公版範本 OnRetrieve ↓ */
        public override void OnRetrieve(string cDefined_Code)
        {
            // cDefined_Code picks a preparation step below. Any other value, such as the NEXT
            // passed from OnDelete, skips all of them and retrieves with the view's entity as it
            // is.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02153AE oUID02153AE = _UID02153AV.Entity;

            #region Save_UI_Status
            if(cDefined_Code == "LOOKUP" )
            {
                if(objWebOption.Text != "")
                {
                    // ZZLOOKUP_ANY_COLUMN is stored as is; the text goes to the model under each
                    // column of ls_any_collumn.
                    if(objWebOption.Text != "ZZLOOKUP_ANY_COLUMN" )
                    {
                        _XEventArgs.Data[objWebOption.Text] = objWebLookup.Text;
                        _UID02153AV.ZZPanels["UID02153A", "lookup" ] = objWebLookup.Text;
                        _UID02153AV.ZZPanels["UID02153A", "column" ] = objWebOption.Text;
                    }
                    else
                    {
                        // Each name is appended with a leading ';', so the string starts with an
                        // empty piece that RemoveEmptyEntries drops.
                        // ";ZNVARTBM.VART_CODE;ZNVARTBM.VART_VALUE;ZNVARTBM.VART_NAME01" yields
                        // three Data keys, each set to the same lookup text.
                        string ls_any_collumn = "";
                        ls_any_collumn += ";" + "ZNVARTBM.VART_CODE";
                        ls_any_collumn += ";" + "ZNVARTBM.VART_VALUE";
                        ls_any_collumn += ";" + "ZNVARTBM.VART_NAME01";
                        foreach (string ls_collumn in ls_any_collumn.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries))
                            _XEventArgs.Data[ls_collumn] = objWebLookup.Text;

                        _UID02153AV.ZZPanels["UID02153A", "lookup" ] = objWebLookup.Text;
                        _UID02153AV.ZZPanels["UID02153A", "column" ] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    // With no column chosen, both saved panel keys get the lookup text and nothing
                    // is added to Data.
                    _UID02153AV.ZZPanels["UID02153A", "lookup" ] = objWebLookup.Text;
                    _UID02153AV.ZZPanels["UID02153A", "column" ] = objWebLookup.Text;
                }
            }
            else if(cDefined_Code == "PICKUP" )
            {
                // Splits ZZEventOpts into pairs on '|' and names from values on '=', with Base64
                // decoding on. Only the VART_CODE entry is used, and it becomes the key of the
                // entity handed to the model.
                Spliter	sp = new Spliter(_UID02153AV.ZZEventOpts);
                sp.Separator  = '|';
                sp.Separatorb  = '=';
                sp.DecodeBase64 = true;
                sp.Split();
                oUID02153AE.VART_CODE = sp["VART_CODE"];
            }
            else if(cDefined_Code == "ACTIVETAB" )
            {
                // Restores what an earlier request saved under the UID02153A panel keys: the
                // lookup text, the column, the stage, the view status, and the record key kept
                // under XVART_CODE.
                objWebLookup.Text = _UID02153AV.ZZPanels["UID02153A", "lookup" ];
                objWebOption.Text = _UID02153AV.ZZPanels["UID02153A", "column" ];
                _UID02153AV.ZZEventStage = _UID02153AV.ZZPanels["UID02153A", "stage" ];
                oWebWxfPanel.VIEW_STATUS =  _UID02153AV.ZZPanels.getVContexts("UID02153A", "view_status");
                oUID02153AE.VART_CODE = _UID02153AV.ZZPanels["UID02153A", "XVART_CODE" ];
            }
            #endregion

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            UID02153AE oUID02153AE_OUT =  _UID02153AM.Retrieves(_XEventArgs, oUID02153AE);
            
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02153AE_OUT.DATA_STATUS_CODE);
            foreach (LogisticException etExc in oUID02153AE_OUT.Exceptions)
            {ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + etExc.Name + " - " + etExc.Logistic + " - " + etExc.Refx);}
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02153AE_OUT.Exceptions.Count);
                        
            ZZTrace.Debug(ZFILE_NAME, oUID02153AE_OUT.VART_CODE);
            
			#region Post_Model_Handler
            // In both branches only a Verified result replaces the view's entity and takes over
            // event status and stage; any other status leaves the shown record in place.
            if(cDefined_Code == "LOOKUP" )
            {
                if(oUID02153AE_OUT.DATA_STATUS_CODE == "Verified" )
                {
                    _UID02153AV.Entity = oUID02153AE_OUT;
                    _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                    _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
                }
            }
            else
            {
                if(oUID02153AE_OUT.DATA_STATUS_CODE == "Verified" )
                {
                    _UID02153AV.Entity = oUID02153AE_OUT;
                    _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                    _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
                }
            }

            // Copied regardless of status, so the view shows the model's messages even when it
            // keeps the old entity.
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
            #endregion
        }

        public override void OnDefault()
        {
            UID02153AE oUID02153AE_OUT =  _UID02153AM.Default(_UID02153AV.Entity);

            // Commit happens before the view takes the new entity, so a row is shown only once
            // committed. If there is any exception, nothing is committed here, the old entity
            // stays, and Process closes the transaction.
            if(oUID02153AE_OUT.Exceptions.Count == 0  )
            {
                Trans.Commit();
                _UID02153AV.Entity = oUID02153AE_OUT;
                _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
            }
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
        }

        public override void OnUpdate()
        {
            UID02153AE oUID02153AE_OUT =   _UID02153AM.Update(_UID02153AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02153AE_OUT.DATA_STATUS_CODE);
            foreach (LogisticException etExc in oUID02153AE_OUT.Exceptions)
            {ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + etExc.Name + " - " + etExc.Logistic + " - " + etExc.Refx);}
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02153AE_OUT.Exceptions.Count);

            // Same rule as OnDefault: any exception from the model blocks both the commit and the
            // entity swap, and the debug lines above only trace the result.
            if(oUID02153AE_OUT.Exceptions.Count == 0 )
            {
                Trans.Commit();
                _UID02153AV.Entity = oUID02153AE_OUT;
                _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
            }
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
        }

        public override void OnAddNew()
        {
            UID02153AE oUID02153AE_OUT =   _UID02153AM.AddNew(_UID02153AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02153AE_OUT.DATA_STATUS_CODE);
            foreach (LogisticException etExc in oUID02153AE_OUT.Exceptions)
            {ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + etExc.Name + " - " + etExc.Logistic + " - " + etExc.Refx);}
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02153AE_OUT.Exceptions.Count);

            if(oUID02153AE_OUT.Exceptions.Count == 0 )
            {
                Trans.Commit();
                _UID02153AV.Entity = oUID02153AE_OUT;
                _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
            }
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
        }

        public override void OnDelete()
        {
            UID02153AE oUID02153AE_OUT =  _UID02153AM.Delete(_UID02153AV.Entity);

            if(oUID02153AE_OUT.Exceptions.Count  == 0 )
            {
                Trans.Commit();
                // NEXT matches none of OnRetrieve's preparation branches, so the current view
                // entity, still holding the deleted key, goes to the model. The last statement of
                // this method then replaces the exceptions OnRetrieve stored with the delete
                // result's empty list.
                this.OnRetrieve("NEXT");
                _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
            }
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
        }
		/*↑公版範本 ↑ */
		 
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // Fills the shared args with the action code, the view's status and the sender panel
            // name. Unlike the write handlers, this method makes no Commit even on a clean result.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02153AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02153A";

            UID02153AE oUID02153AE_OUT = _UID02153AM.UserDefine(_XEventArgs, _UID02153AV.Entity);
            if(oUID02153AE_OUT.Exceptions.Count == 0  )
            {
                _UID02153AV.Entity = oUID02153AE_OUT;
                _UID02153AV.ZZVIEW_STATUS_CODE = _UID02153AV.ZZEventStatus;
                _UID02153AV.ZZVIEW_STAGEU_CODE = _UID02153AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02153AV.Exceptions = oUID02153AE_OUT.Exceptions;
        }

        public override void Process()
        {
            try
            {
                // The transaction is built from DbName, which OnInit copies from the view, so
                // OnInit must run first. The model gets this context and the live block before
                // Initialize, and the handlers' Trans.Commit calls act on it.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02153AM.Trans = Trans;
                _UID02153AM.ZZLiveBlock = _UID02153AV.ZZLiveBlock;
                _UID02153AM.Initialize();

                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException et )
            {
                // Only a LogisticException reaches the view's Exceptions; any other exception is
                // just logged. Rollback is tried in both cases, and a rollback failure is logged
                // here but swallowed below.
                _UID02153AV.Exceptions.Add(et);
                ZZTrace.Error(ZFILE_NAME, et);
                try { Trans.RollBack(); }
                catch (Exception ex) { ZZTrace.Error(ZFILE_NAME, ex); }
            }
            catch (Exception ex) 
            {
                ZZTrace.Error(ZFILE_NAME, ex);
                try { Trans.RollBack(); }
                catch (Exception) { }
            }
            finally
            {
                // Close runs on every path, whether after a commit, a rollback or neither.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(System.Web.HttpContext objHttpContext)
        {
            // The view initialises first so that its controls exist before they replace the
            // placeholders, and setValue runs only after the database name, event args, status and
            // logon id are copied.
            _UID02153AV.OnInit(objHttpContext);
            objWebLookup = _UID02153AV.ZZLookup;
            objWebOption = _UID02153AV.ZZOption;
            oWebWxfPanel = _UID02153AV.ZZWxfPanel;

            DbName = _UID02153AV.DbName;
            ZZEventArgs = _UID02153AV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02153AV.ZZVIEW_STATUS_CODE;
            _UID02153AM.ZZLOGON_ID =  _UID02153AV.ZZLOGON_ID;

            _UID02153AV.setValue();
        }

        public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {
            _UID02153AV.getValue();
            _UID02153AV.Render(objTextWriter);
        }
        #endregion
    }


}

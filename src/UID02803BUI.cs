/*
 * Runs one request for the UID02803B panel, in order OnInit, Process, Render. OnInit lets the view
 * read the HTTP context and copies its database name, event arguments, status and logon id into
 * this action and UID02803BM. Process relies on that DbName to open a writable StreamContext,
 * hands it to UID02803BM, and calls base.Process. Each On* handler calls one UID02803BM method on
 * the view's entity and adopts the returned entity only when it passes a check. Default, update,
 * add and delete also commit only when the result carries no exceptions. Process rolls back on a
 * thrown exception and always closes the context, and Render lets the view collect its values and
 * draw.
 */
using System;
using Dot.StreamObject;
using Dot.StreamObject.Database;
using Dot.StreamObject.Database.Query;
using Dot.StreamObject.Util;
using Dot.StreamObject.Services;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// All handlers share the view, the model and _XEventArgs held in the fields below, so state
    /// set by OnInit and Process is visible in whichever handler base.Process runs.
    /// </summary>
    public class UID02803BUI : BaseAction
    {
        #region Class Variable ...
        /// <summary>
        /// This text is the tag on every ZZTrace call here. It differs from the class name, so log
        /// lines appear under "UID02803BC".
        /// </summary>
        private const string ZFILE_NAME = "UID02803BC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance is reused across calls: OnRetrieve sets UDEF_CODE and Data, and OnUserDef
        /// also sets Events, STATUS_CODE and Sender.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        /// <summary>
        /// The model has no transaction until Process assigns Trans, ZZLiveBlock and calls
        /// Initialize, and it receives ZZLOGON_ID in OnInit.
        /// </summary>
        private UID02803BM _UID02803BM = new UID02803BM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        /// <summary>
        /// Only its VIEW_STATUS is set, and only on ACTIVETAB.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// The view supplies the entity, the lookup settings and ZZPanels, and receives results,
        /// status, stage and exceptions back from each handler.
        /// </summary>
        private UID02803BV _UID02803BV = new UID02803BV();

        #endregion ...

        /// <summary>
        /// Works in two phases: it first prepares the view's entity and the event args according to
        /// the code, then calls Retrieves. Afterwards it adopts the result only if it is Verified,
        /// and it always publishes the result's exceptions.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02803BE _UID02803BE = _UID02803BV.Entity;

            #region Override ................................................
            // There are three lookup cases. An empty ZZWebOption searches SO_DT, a named column
            // searches that column, and ZZLOOKUP_ANY_COLUMN searches a fixed column list.
            if (cDefined_Code == "LOOKUP") /// Lookup
            {
                if (_UID02803BV.ZZWebOption != "")
                {
                    if (_UID02803BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02803BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02803BV.ZZWebOption;

                        // The lookup text and column are saved in ZZPanels under "UID02803B" so
                        // that a later ACTIVETAB can restore them.
                        _UID02803BV.ZZPanels["UID02803B", "lookup"] = _UID02803BV.ZZLookup;
                        _UID02803BV.ZZPanels["UID02803B", "column"] = _UID02803BV.ZZWebOption;
                    }
                    else
                    {
                        // Each step prepends ";", so the result starts with a separator, e.g.
                        // ";SORDTLM.SO_NO;SORDTLM.SO_DT;…". The list holds the eight string
                        // properties mapped to SORDTLM and leaves out the VARIABLE names, numbers
                        // and dates.
                        string _cCOLUMN_NAME = "";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.SO_NO";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.SO_DT";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.ITEM_NO";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.UOM_CODE";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.CUS_ITEM_NO";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.CUS_ITEM_NAME01";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.MK_UOM_CODE";
                        _cCOLUMN_NAME = _cCOLUMN_NAME + ";" + "SORDTLM.SO_DT_RMKS";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02803BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _cCOLUMN_NAME;

                        _UID02803BV.ZZPanels["UID02803B", "lookup"] = _UID02803BV.ZZLookup;
                        // The marker is stored rather than the built list, so after ACTIVETAB
                        // restores it, the next lookup goes down this branch again and rebuilds
                        // the list.
                        _UID02803BV.ZZPanels["UID02803B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02803BV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "SO_DT";

                    _UID02803BV.ZZPanels["UID02803B", "lookup"] = _UID02803BV.ZZLookup;
                    // The empty choice is stored, so ACTIVETAB restores it and the next lookup is on SO_DT.
                    _UID02803BV.ZZPanels["UID02803B", "column"] = _UID02803BV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP") /// Pickup
            {
                #region PICKUP ...
                // ZZEventOpts is split into pairs at '|', and each pair into name and value at
                // '=', with base64 decoding on. Of the resulting pairs, only SO_DT is read, so
                // "A=1|SO_DT=X1" sets SO_DT to "X1".
                Spliter oSpliter = new Spliter(_UID02803BV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();

                _UID02803BE.SO_DT = oSpliter["SO_DT"];
                #endregion ...
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // This reverses the saves made in the LOOKUP branch and also restores the stage,
                // so switching back to this tab repeats the last lookup state.
                _UID02803BV.ZZLookup = _UID02803BV.ZZPanels["UID02803B", "lookup"];
                _UID02803BV.ZZWebOption = _UID02803BV.ZZPanels["UID02803B", "column"];
                _UID02803BV.ZZEventStage = _UID02803BV.ZZPanels["UID02803B", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID02803BV.ZZPanels.getVContexts("UID02803B", "view_status");
                _UID02803BE.SO_NO =  _UID02803BV.ZZPanels["UID02803A", "XSO_NO"];
            }
            #endregion Override ..............................................

            // This runs for every code, so every retrieve, including PICKUP and NEXT, is scoped to
            // the SO_NO that the UID02803A panel saved, overwriting whatever SO_NO the view's
            // entity held.
            _UID02803BE.SO_NO =  _UID02803BV.ZZPanels["UID02803A", "XSO_NO"];
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The view's own entity object is passed in after the edits above. The handler then
            // works only with the returned instance.
            UID02803BE _UID02803BE_TEMP = _UID02803BM.Retrieves(_XEventArgs, _UID02803BE);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02803BE_TEMP.DATA_STATUS_CODE);

            foreach (LogisticException oLogisticException in _UID02803BE_TEMP.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "
                    + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02803BE_TEMP.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, _UID02803BE_TEMP.SO_DT);

            #region Override ................................................
            if (cDefined_Code == "LOOKUP") /// Lookup
            {
                // On any other status, the view keeps its previous entity, status and stage, but
                // the exceptions are still replaced below.
                if (_UID02803BE_TEMP.DATA_STATUS_CODE == "Verified")
                {
                    _UID02803BV.Entity = _UID02803BE_TEMP;

                    _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                    _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
                }

            }
            else
            {
                if (_UID02803BE_TEMP.DATA_STATUS_CODE == "Verified")
                {
                    _UID02803BV.Entity = _UID02803BE_TEMP;

                    _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                    _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
                }
            }
            // This runs on every path, replacing the view's exception list with the one on the
            // retrieved result.
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        /// <summary>
        /// No Retrieves or event args are used here. The view's entity goes straight to
        /// UID02803BM.Default.
        /// </summary>
        public override void OnDefault()
        {
            UID02803BE _UID02803BE_TEMP = _UID02803BM.Default(_UID02803BV.Entity);

            #region Override ................................................
            // Commit happens only on an empty exception list, and before the view is updated.
            // Otherwise no Commit is issued, and Process later only closes the context.
            if (_UID02803BE_TEMP.Exceptions.Count == 0)
            {

                base.Trans.Commit();
                _UID02803BV.Entity = _UID02803BE_TEMP;

                _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
            }
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        /// <summary>
        /// This follows the same pattern as OnDefault, with tracing of the status and each
        /// exception added before the commit check.
        /// </summary>
        public override void OnUpdate()
        {
            UID02803BE _UID02803BE_TEMP = _UID02803BM.Update(_UID02803BV.Entity);

            #region Override ................................................
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02803BE_TEMP.DATA_STATUS_CODE);

            foreach (LogisticException oLogisticException in _UID02803BE_TEMP.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "
                    + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02803BE_TEMP.Exceptions.Count);

            // A single exception on the result blocks both the commit and the view update, so the
            // user keeps editing the unsaved entity.
            if (_UID02803BE_TEMP.Exceptions.Count == 0)
            {

                base.Trans.Commit();
                _UID02803BV.Entity = _UID02803BE_TEMP;

                _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
            }
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        /// <summary>
        /// The entity goes to UID02803BM.AddNew, and the result follows the same commit rule as
        /// OnUpdate.
        /// </summary>
        public override void OnAddNew()
        {
            UID02803BE _UID02803BE_TEMP = _UID02803BM.AddNew(_UID02803BV.Entity);

            #region Override ................................................
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02803BE_TEMP.DATA_STATUS_CODE);

            foreach (LogisticException oLogisticException in _UID02803BE_TEMP.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "
                    + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02803BE_TEMP.Exceptions.Count);

            if (_UID02803BE_TEMP.Exceptions.Count == 0)
            {

                base.Trans.Commit();
                _UID02803BV.Entity = _UID02803BE_TEMP;

                _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
            }
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        /// <summary>
        /// On success, the deleted entity is not put back in the view. Instead OnRetrieve("NEXT")
        /// loads a replacement.
        /// </summary>
        public override void OnDelete()
        {
            UID02803BE _UID02803BE_TEMP = _UID02803BM.Delete(_UID02803BV.Entity);

            #region Override ................................................
            if (_UID02803BE_TEMP.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                // This is called after Commit, so the retrieve sees the data after the delete.
                // "NEXT" matches no override branch, so only the SO_NO scoping and Retrieves run.
                this.OnRetrieve("NEXT");

                _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;
            }
            // This replaces the list that OnRetrieve just published, so on success the view holds
            // Delete's empty list rather than any exceptions from the NEXT retrieve.
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        /// <summary>
        /// The event args carry the action, the code, the current view status and the sender
        /// "UID02803B" to UserDefine. Unlike the other write handlers, this one issues no Commit.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {

            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02803BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02803B";

            UID02803BE _UID02803BE_TEMP = _UID02803BM.UserDefine(_XEventArgs, _UID02803BV.Entity);

            #region Override ................................................
            if (_UID02803BE_TEMP.Exceptions.Count == 0)
            {
                _UID02803BV.Entity = _UID02803BE_TEMP;
                _UID02803BV.ZZVIEW_STATUS_CODE = _UID02803BV.ZZEventStatus;
                _UID02803BV.ZZVIEW_STAGEU_CODE = _UID02803BV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02803BV.Exceptions = _UID02803BE_TEMP.Exceptions;
            #endregion Override ..............................................
        }

        public override void Process()
        {
            try
            {
                // A new context is opened on each call, using the DbName copied in OnInit, and is
                // made writeable before the model receives it.
                base.Trans = new StreamContext(this.DbName);
                base.Trans.Writeable = true;

                // Trans and ZZLiveBlock are set before Initialize, and all three run before
                // base.Process, so the model is ready before any handler calls it.
                _UID02803BM.Trans = base.Trans;
                _UID02803BM.ZZLiveBlock = _UID02803BV.ZZLiveBlock;
                _UID02803BM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ExLogistic)
            {
                // Only LogisticException is added to the view's list for display. The rollback
                // that follows is wrapped so that a failing rollback is logged rather than
                // rethrown.
                _UID02803BV.Exceptions.Add(ExLogistic);
                ZZTrace.Error(ZFILE_NAME, ExLogistic);

                try
                {
                    base.Trans.RollBack();
                }
                catch (Exception ex)
                {
                    ZZTrace.Error(ZFILE_NAME, ex);
                }
            }
            catch (Exception Ex)
            {
                // Any other exception is only logged and rolled back, and nothing is added to the
                // view's exception list.
                ZZTrace.Error(ZFILE_NAME, Ex);

                try
                {
                    base.Trans.RollBack();
                }
                catch (Exception ex)
                {
                    ZZTrace.Error(ZFILE_NAME, ex);
                }
            }
            finally
            {
                // This runs on every path. If the StreamContext constructor itself throws, Trans
                // is unset here and there is nothing to close.
                if (base.Trans != null)
                {
                    base.Trans.Close();
                }
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(System.Web.HttpContext objHttpContext)
        {
            // The view reads the HTTP context first, because the values copied below come from it.
            _UID02803BV.OnInit(objHttpContext);

            this.DbName = _UID02803BV.DbName;
            this.ZZEventArgs = _UID02803BV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02803BV.ZZVIEW_STATUS_CODE;

            // The model gets the logon id here, before Process calls Initialize on it.
            this._UID02803BM.ZZLOGON_ID = _UID02803BV.ZZLOGON_ID;

            // setValue runs after the copies above.
            _UID02803BV.setValue();
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before Render, so the view collects the state that the handler left
            // before it draws.
            _UID02803BV.getValue();

            _UID02803BV.Render(objTextWriter);
        }
    }
}

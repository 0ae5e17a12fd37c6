/*
 * Runs the data work of the consolidated-mail recipients screen as background tasks and reports
 * each result as a step event that carries a table, an id or a message. Each public Get, Save and
 * Delete method passes its work to Run. Run fires a show-progress step, runs the work, turns an
 * exception into an error step and ends with a hide-progress step. Steps go through the
 * CLS_BackgroundCallBack created in the constructor, and Callback_OnCallBack forwards them to
 * OnCallback subscribers only while the process info's FORM flag is set. Saving and deleting end
 * by resending the recipient list so the grid can refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Background tasks of the screen of consolidated-mail recipients (BlackListSendsForm): the
    /// lists of groups, users and positions of the host, the recipients saved (book
    /// EnviosConcentrado), and saving or deleting one. The screen tells the answers apart by the
    /// step names and reads the columns by the names in Steps and Columns, which are the same
    /// resource strings it uses.
    /// </summary>
    public class CLS_PermisosBL
    {
        #region Delegates
        /// <summary>
        /// Signature that OnCallback subscribers receive; the sender passed is this instance, not
        /// the background callback object.
        /// </summary>
        public delegate void Callback(object sender, CLS_BackgroundResponseInfo e);
        #endregion

        #region Constants
        /// <summary>
        /// Step names the screen waits for.
        /// </summary>
        private static class Steps
        {
            /// <summary>
            /// Each value is read from resources once, when Steps is first used; the screen
            /// compares StepCustom with these values, so a step whose value differs from the
            /// screen's is never handled.
            /// </summary>
            public static readonly string ShowProgress = ResourceStrings.GetString(-136591023);
            public static readonly string HideProgress = ResourceStrings.GetString(-136591225);
            public static readonly string Information = ResourceStrings.GetString(-136591211);
            public static readonly string Error = ResourceStrings.GetString(-136591132);
            public static readonly string Modules = ResourceStrings.GetString(-136583372);
            public static readonly string Emails = ResourceStrings.GetString(-136583353);
            public static readonly string Groups = ResourceStrings.GetString(-136583393);
            public static readonly string Users = ResourceStrings.GetString(-136583322);
            public static readonly string Jobs = ResourceStrings.GetString(-136583337);
            public static readonly string Saved = ResourceStrings.GetString(-136583352);
            public static readonly string Sends = ResourceStrings.GetString(-136591193);
        }

        /// <summary>
        /// Column names the screen reads from the lists.
        /// </summary>
        private static class Columns
        {
            /// <summary>
            /// Column names of the tables sent with the Modules, Emails, Groups, Users and Jobs
            /// steps; the screen reads cells by these names.
            /// </summary>
            public static readonly string Module = ResourceStrings.GetString(-136583496);
            public static readonly string Group = ResourceStrings.GetString(-136583497);
            public static readonly string User = ResourceStrings.GetString(-136583548);
            public static readonly string Email = ResourceStrings.GetString(-136583585);
            public static readonly string Job = ResourceStrings.GetString(-136583535);
        }

        /// <summary>
        /// Module the screen saves its recipients under.
        /// </summary>
        private static readonly string ModuleName = ResourceStrings.GetString(-136583392);
        #endregion

        #region Variables
        private Callback callbackGral;
        protected CLS_BackgroundCallBack callback;
        private CLS_LorvavexProcess_Info _LorvavexProcess;
        /// <summary>
        /// One data-access instance, shared by every task this object runs.
        /// </summary>
        private CLS_EnviosConcentradoDAL enviosConcentradoDAL = new CLS_EnviosConcentradoDAL();
        #endregion

        #region Constructores
        /// <summary>
        /// Copies the given process info field by field into a new object, so the Set methods below
        /// change the copy and not the caller's instance. A null info leaves the new object's
        /// defaults in place. A non-empty IDProcess replaces PROCESSID.
        /// </summary>
        public CLS_PermisosBL(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            this.LorvavexProcess = new CLS_LorvavexProcess_Info();
            if (_LorvavexProcess != null)
            {
                this.LorvavexProcess.Id = _LorvavexProcess.Id;
                this.LorvavexProcess.PROCESSID = string.IsNullOrEmpty(IDProcess) ? _LorvavexProcess.PROCESSID : IDProcess;
                this.LorvavexProcess.MODULE = _LorvavexProcess.MODULE;
                this.LorvavexProcess.NAME = _LorvavexProcess.NAME;
                this.LorvavexProcess.DESCRIPTION = _LorvavexProcess.DESCRIPTION;
                this.LorvavexProcess.ISAUTO = _LorvavexProcess.ISAUTO;
                this.LorvavexProcess.SERVER0 = _LorvavexProcess.SERVER0;
                this.LorvavexProcess.FORM = _LorvavexProcess.FORM;
                this.LorvavexProcess.SERVER0IP = _LorvavexProcess.SERVER0IP;
                this.LorvavexProcess.SERVER0PORT = _LorvavexProcess.SERVER0PORT;
            }
            // Subscribed once here; every FireEvent made by the tasks arrives at
            // Callback_OnCallBack.
            callback = new CLS_BackgroundCallBack();
            callback.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Callback_OnCallBack);
        }
        #endregion

        #region Eventos
        public event Callback OnCallback
        {
            add { callbackGral += value; }
            remove { callbackGral -= value; }
        }
        #endregion

        #region Propiedades
        public virtual CLS_LorvavexProcess_Info LorvavexProcess
        {
            get { return _LorvavexProcess; }
            set { _LorvavexProcess = value; }
        }
        #endregion

        #region Metodos
        public virtual void SetIsAuto(bool _IsAuto)
        {
            LorvavexProcess.ISAUTO = _IsAuto;
        }

        public virtual void SetWithServer0(bool _Withserver0)
        {
            LorvavexProcess.SERVER0 = _Withserver0;
        }

        /// <summary>
        /// FORM decides both whether tasks run on a new thread and whether steps reach OnCallback
        /// subscribers, so set it before calling a task.
        /// </summary>
        public virtual void SetWithForm(bool _WithForm)
        {
            LorvavexProcess.FORM = _WithForm;
        }

        /// <summary>
        /// Runs the task on a worker thread in form mode, on the caller's thread otherwise. The
        /// progress is shown while it runs; an error is reported as its message.
        /// </summary>
        private void Run(string Message, Action Task)
        {
            // Show-progress fires before the task and hide-progress fires in finally, so the
            // progress display closes even after an error. The error step carries only the
            // exception message in MssgGral.
            ThreadStart work = delegate ()
            {
                try
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.ShowProgress, MssgGral = Message, MssgDet = Message });
                    Task();
                }
                catch (Exception ex)
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Error, MssgGral = ex.Message });
                }
                finally
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.HideProgress });
                }
            };
            // In form mode the work is passed to the callback's RunMethod on a new thread.
            // Otherwise it runs inline, and every step fires before the public method returns.
            if (LorvavexProcess.FORM)
            {
                callback.RunMethod(new Thread(work));
            }
            else
            {
                work();
            }
        }

        /// <summary>
        /// One-column table with the distinct non-empty values of a column.
        /// </summary>
        private static DataTable Distinct(DataTable Source, string SourceColumn, string Column)
        {
            // Keeps values in first-seen order and compares them as text. DBNull becomes "" and is
            // skipped. For example, GroupCode values "A", "", "A", "B" give two rows: A and B.
            // List.Contains scans the whole list, so the cost grows with the square of the
            // distinct count.
            DataTable dt = new DataTable();
            dt.Columns.Add(Column, typeof(string));
            List<string> values = new List<string>();
            foreach (DataRow row in Source.Rows)
            {
                string value = row[SourceColumn].ToString();
                if (!string.IsNullOrEmpty(value) && !values.Contains(value))
                {
                    values.Add(value);
                    dt.Rows.Add(value);
                }
            }
            return dt;
        }

        /// <summary>
        /// Reads the whole host user table again on every call; nothing is cached between tasks.
        /// </summary>
        private static DataTable HostUsers()
        {
            return CLS_USUARIO.GetAllUsuarioDbMinetra(GLOBAL.CONFIG.PassConnectionString);
        }

        /// <summary>
        /// Sends every saved recipient in the book; the screen's grid reloads from this step.
        /// </summary>
        private void SendRecipients()
        {
            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Sends, TableValue = enviosConcentradoDAL.GetAll() });
        }

        /// <summary>
        /// The module, the users' e-mail addresses (for the address lookup) and the recipients
        /// saved.
        /// </summary>
        public virtual void GetDefaultValues()
        {
            // Fires three steps in order: Modules (a single row holding ModuleName), Emails, then
            // Sends.
            Run("Cargando destinatarios...", delegate ()
            {
                DataTable modules = new DataTable();
                modules.Columns.Add(Columns.Module, typeof(string));
                modules.Rows.Add(ModuleName);
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Modules, TableValue = modules });

                DataTable emails = new DataTable();
                emails.Columns.Add(Columns.User, typeof(string));
                emails.Columns.Add(Columns.Email, typeof(string));
                // Users with an empty Email1 are left out. The User column holds Login here, while
                // GetUsersLN fills it from Iniciales.
                foreach (DataRow user in HostUsers().Rows)
                {
                    if (!string.IsNullOrEmpty(user["Email1"].ToString()))
                    {
                        emails.Rows.Add(user["Login"].ToString(), user["Email1"].ToString());
                    }
                }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Emails, TableValue = emails });

                SendRecipients();
            });
        }

        /// <summary>
        /// Groups of users of the host.
        /// </summary>
        public virtual void GetGroupsLN()
        {
            Run("Cargando grupos...", delegate ()
            {
                // The relations table can repeat a group across many relations; Distinct reduces
                // it to one row per GroupCode.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Groups, TableValue = Distinct(CLS_GROUP.GetAllRelations(GLOBAL.CONFIG.PassConnectionString), "GroupCode", Columns.Group) });
            });
        }

        /// <summary>
        /// Users of the host, by their initials (the key the consolidated mail looks users up by).
        /// </summary>
        public virtual void GetUsersLN()
        {
            Run("Cargando usuarios...", delegate ()
            {
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Users, TableValue = Distinct(HostUsers(), "Iniciales", Columns.User) });
            });
        }

        /// <summary>
        /// Business positions of the host's groups.
        /// </summary>
        public virtual void GetJobLN()
        {
            Run("Cargando puestos...", delegate ()
            {
                // Reads the same relations table as GetGroupsLN, but reduces it on
                // BussinessPosition.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Jobs, TableValue = Distinct(CLS_GROUP.GetAllRelations(GLOBAL.CONFIG.PassConnectionString), "BussinessPosition", Columns.Job) });
            });
        }

        /// <summary>
        /// Saves a recipient; an address, a type and a group/user/position are required. Reports
        /// the new Id (0 when nothing was saved) and the recipients again.
        /// </summary>
        public virtual void SaveUserOrGroupOrJob(CLS_EnviosConcentradoInfo SendInfo)
        {
            Run("Guardando destinatario...", delegate ()
            {
                int id = 0;
                // A failed check fires an error step but still continues to Saved with Id 0 and to
                // Sends, so the screen tells failure apart by the Id. If Insert throws, Run
                // reports the error and neither Saved nor Sends is fired.
                if (SendInfo == null || string.IsNullOrEmpty(SendInfo.Email) || string.IsNullOrEmpty(SendInfo.Type) || string.IsNullOrEmpty(SendInfo.UserOrGroupOrJob))
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Error, MssgGral = "Capture el correo, el tipo y el grupo, usuario o puesto." });
                }
                else
                {
                    id = enviosConcentradoDAL.Insert(SendInfo);
                }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Saved, IntValue = id });
                SendRecipients();
            });
        }

        /// <summary>
        /// Deletes the recipients checked in the grid (their Id column).
        /// </summary>
        public virtual void DeleteSend(GridCheckBoxRowSelector RowSelector)
        {
            // The ids are read on the calling thread before Run starts, so the task works on a
            // fixed list even if the grid selection changes. An exception thrown here (a row that
            // is not a DataRowView, or a DBNull Id) reaches the caller directly, without an error
            // step.
            List<int> ids = new List<int>();
            for (int i = 0; i < RowSelector.SelectedCount; i++)
            {
                ids.Add(Convert.ToInt32((RowSelector.GetSelectedRow(i) as DataRowView).Row["Id"]));
            }
            Run("Eliminando destinatarios...", delegate ()
            {
                // Deletes one at a time. If a delete throws, the recipients already deleted stay
                // deleted, and the Information and Sends steps are skipped.
                foreach (int id in ids)
                {
                    enviosConcentradoDAL.Delete(id);
                }
                // The count is the number of checked rows, not a count returned by the deletes.
                // For example, three checked rows give "Se eliminaron 3 destinatario(s)."
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = Steps.Information, MssgGral = string.Format("Se eliminaron {0} destinatario(s).", ids.Count) });
                SendRecipients();
            });
        }

        /// <summary>
        /// Steps reach the subscribers only in form mode.
        /// </summary>
        private void Callback_OnCallBack(object sender, CLS_BackgroundResponse pResponse)
        {
            // FORM is checked on every event, so outside form mode the steps are fired but dropped
            // here. The null check covers a LorvavexProcess that has been set to null through the
            // property.
            if (this.LorvavexProcess != null && this.LorvavexProcess.FORM && callbackGral != null)
            {
                callbackGral(this, pResponse.Response);
            }
        }
        #endregion
    }
}

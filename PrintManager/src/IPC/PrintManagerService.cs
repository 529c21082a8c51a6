/*
 * Client-side wrappers that turn print-management requests into XML messages, send them through
 * PMP_Interprocess_Client.PMPIPCAdminAPICall and turn the XML reply back into a typed result. Each
 * public method fills one message object from the helpers file, serializes it with GetXMLMessage
 * and, on a successful send, deserializes the reply with XmlHelper. When the send reports failure,
 * the method instead builds a local result meaning the service could not be reached, or returns 0
 * for lookups. Held-job calls go to a server named by the caller, and the rest go to the local
 * service ".". The State property keeps the status reply in the _state field for the life of the
 * instance.
 */
using System;
using PrintManager.Printing;
using PrintManager.Common;
using System.Xml.Serialization;
using PrintManager.XML;

namespace PrintManager.IPC
{
    public class PrintManagerService
    {
        /// <summary>
        /// Reply to the bare status call read by State. When the service cannot be contacted, State
        /// fills in Reachable false, HasConnectivity False and an empty Version.
        /// </summary>
        public class ServiceStatus
        {
            public bool Reachable { get; set; }
            public BoolEnum HasConnectivity { get; set; }
            public string Version { get; set; }
        }

        /// <summary>
        /// Cache for State. It is null until the first read, then kept whether it holds a reply or
        /// the unreachable placeholder, so later reads send no further message.
        /// </summary>
        ServiceStatus _state = null;

        /// <summary>
        /// Releases a held job by asking the service to move it to the Printed state. prePaidInCart
        /// and newBalanceID are passed through for a prepaid release.
        /// </summary>
        public static ReleaseJobResult ReleaseHeldPrintJob(int JobLogID, string servername, bool prePaidInCart, int newBalanceID)
        {
            return HandleHeldPrintJob(JobLogID, servername, JobState.Printed, prePaidInCart, newBalanceID);
        }

        public static ReleaseJobResult DeleteHeldPrintJob(int JobLogID, string servername)
        {
            // Deletion never uses the prepaid path, so PrePaid goes as False and NewBalanceID as
            // 0.
            return HandleHeldPrintJob(JobLogID, servername, JobState.Deleted, false, 0);
        }
        
        /// <summary>
        /// Shared by release and delete. Unlike the other calls it sends to servername, so a held
        /// job can be handled on another server.
        /// </summary>
        private static ReleaseJobResult HandleHeldPrintJob(int JobLogID, string servername, JobState action, bool prePaidInCart, int newBalanceID)
        {
            string XMLResult;
            HandleHeldJobCall Call = new HandleHeldJobCall();
            {
                Call.JobLogID = JobLogID;
                Call.Action = action;

                Call.PrePaid = prePaidInCart ? BoolEnum.True : BoolEnum.False;
                // NewBalanceID only travels with a prepaid release; for example, prePaidInCart
                // false with newBalanceID 42 sends 0.
                Call.NewBalanceID = prePaidInCart ? newBalanceID : 0; 
            }
            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, servername))
            {
                // The reply is read with the HeldJobResult root declared on
                // HandleHeldJobCallResult, and its Result is handed back unchanged.
                HandleHeldJobCallResult Result = XmlHelper.Deserialize<HandleHeldJobCallResult>(XMLResult);
                return Result.Result;
            }
            else
            {
                // A failed send is reported through the same enum as the service's own answers, so
                // callers see CouldNotReachService (wire value 4) instead of an exception.
                return ReleaseJobResult.CouldNotReachService;
            }
        }

        /// <summary>
        /// Always targets the local service ("."). When the send fails, the result says the service
        /// could not be reached, rather than null.
        /// </summary>
        public WebPrintResult ProcessWebPrint(int WinJobID, int UserID, CoverSheetFlags coverSheet = CoverSheetFlags.None, int CoverSheetWinJobID = 0)
        {
            WebPrintResult Result;
            string XMLResult;

            ProcessWebPrintCall Call = new ProcessWebPrintCall();
            {
                Call.UserID = UserID;
                Call.WinJobID = WinJobID;
                // coverSheet defaults to None and CoverSheetWinJobID to 0 when the caller does not
                // ask for a cover sheet.
                Call.CoverSheet = coverSheet;
                Call.CoverSheetWinJobID = CoverSheetWinJobID;
            }
            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
            {
                
                Result = XmlHelper.Deserialize<WebPrintResult>(XMLResult);
            }
            else
            {
                Result = new WebPrintResult() { Error = PrintError.PrintServiceUnreachable };
            }

            return Result;
        }

        /// <summary>
        /// Reply shape for CommitWebPrint; only its Result field is passed on to the caller.
        /// </summary>
        public class WebPrintCommitResult
        {
            public PrintManager.Printing.WebCommitResult Result;
        }

        public WebCommitResult CommitWebPrint(int JobLogID, JobState State, int ProjectID, string Comments, BillableOption Billable)
        {
            WebPrintCommitResult result = null;
            string XMLResult;

            CommitWebPrintCall Call = new CommitWebPrintCall();
            {
                Call.JobLogID = JobLogID;
                Call.State = State;
                Call.ProjectID = ProjectID;
                Call.Comments = Comments;
                Call.Billable = Billable;
            }

            if(PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
            {
                result = XmlHelper.Deserialize<WebPrintCommitResult>(XMLResult);
            }
            else
            {
                result = new WebPrintCommitResult();
                // Built locally so the single return below serves both the reply path and the
                // failure path.
                result.Result = WebCommitResult.CouldNotReachService;
            }

            return result.Result;
        }

        /// <summary>
        /// Reply to SendReciept. The XmlEnum attributes make Result travel as the digits 0 to 2, so
        /// Failed is read from "1".
        /// </summary>
        public class PaymentRecieptResponse
        {
            public enum SendResult
            {
                [XmlEnum("0")]
                Success,
                [XmlEnum("1")]
                Failed,
                [XmlEnum("2")]
                CouldNotContactService
            }

            public SendResult Result { get; set; }
            public string ErrorMessage { get; set; }
        }

        /// <summary>
        /// Reply to both authentication calls. LoginResult values travel as digits, so Success is
        /// "1", and when the send fails UserID is left at 0.
        /// </summary>
        public class AuthenticationResult
        {
            public enum LoginResult
            {
                [XmlEnum("0")]
                LogonFailure,
                [XmlEnum("1")]
                Success,
                [XmlEnum("2")]
                Error
            }

            public LoginResult Result { get; set; }
            public int UserID { get; set; }
        }

        public AuthenticationResult AuthenticateUser(string Domain, string userName, string password)
        {
            // Created up front so a failed send only has to set Error; a successful send replaces
            // it with the deserialized reply.
            AuthenticationResult result = new AuthenticationResult();
            string XMLResult;

            AuthenticationAttempt Call = new AuthenticationAttempt();
            {
                Call.Domain = Domain;
                Call.UserName = userName;
                // UseWinAuth keeps the False set by the AuthenticationAttempt constructor, which
                // marks this request as a password logon.
                Call.Password = password;
            }

            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
            {
                result = XmlHelper.Deserialize<AuthenticationResult>(XMLResult);
            }
            else
            {
                result.Result = AuthenticationResult.LoginResult.Error;
            }

            return result;
        }

        /// <summary>
        /// Logs on with Windows authentication: no password is set and UseWinAuth is True. Failures
        /// map to LoginResult.Error exactly as in AuthenticateUser.
        /// </summary>
        public AuthenticationResult AuthenticateUserByWinAuth(string Domain, string userName)
        {
            AuthenticationResult result = new AuthenticationResult();
            string XMLResult;

            AuthenticationAttempt Call = new AuthenticationAttempt();
            {
                Call.Domain = Domain;
                Call.UserName = userName;
                Call.UseWinAuth = BoolEnum.True;
            }

            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
            {
                result = XmlHelper.Deserialize<AuthenticationResult>(XMLResult);
            }
            else
            {
                result.Result = AuthenticationResult.LoginResult.Error;
            }

            return result;
        }


        /// <summary>
        /// Asks the local service to send the receipt for paymentId to email. The service's outcome
        /// comes back in Result and ErrorMessage.
        /// </summary>
        public static PaymentRecieptResponse SendReciept(int paymentId, string email)
        {
            PaymentRecieptResponse result = new PaymentRecieptResponse();
            string XMLResult;

            PaymentRecieptCall Call = new PaymentRecieptCall();
            {
                Call.PaymentId = paymentId;
                Call.Email = email;
            }

            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
            {
                result = XmlHelper.Deserialize<PaymentRecieptResponse>(XMLResult);
            }
            else
            {
                result = new PaymentRecieptResponse();
                // ErrorMessage stays unset here, so callers must check Result rather than the
                // message.
                result.Result = PaymentRecieptResponse.SendResult.CouldNotContactService;
            }

            return result;
        }

        public class LookupUserResult
        {
            public BoolEnum FoundUser { get; set; }
            public int UserID { get; set; }
        }

        public class LookupGroupOUResult
        {
            public BoolEnum Found { get; set; }
            public int GroupOUID { get; set; }
        }

        /// <summary>
        /// Returns the UserID carried in the reply, whatever FoundUser says, or 0 when the send
        /// fails and Result stays null.
        /// </summary>
        public int LookupUser(string Domain, string userName)
        {
            LookupUserResult Result = null;
            string XMLResult;
            LookupUserAttempt call = new LookupUserAttempt();
            call.Domain = Domain;
            call.UserName = userName;
            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(call.GetXMLMessage(), out XMLResult, "."))
            {
                Result = XmlHelper.Deserialize<LookupUserResult>(XMLResult);
            }
            if (Result != null)
            {
                return Result.UserID;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// groupOUName is the name of the group or OU. As with LookupUser, 0 covers an
        /// unreachable service, and the Found flag is not checked.
        /// </summary>
        public int LookupGroupOU(string Domain, string groupOUName, bool isOU)
        {
            LookupGroupOUResult Result = null;
            string XMLResult;

            LookupGroupOUAttempt call = new LookupGroupOUAttempt();
            call.Domain = Domain;
            call.GroupOUName = groupOUName;
            // The bool is mapped to BoolEnum so it serializes like the other flags. It tells the
            // service whether groupOUName names an OU or a group.
            call.IsOU = (isOU) ? BoolEnum.True : BoolEnum.False;

            if (PMP_Interprocess_Client.PMPIPCAdminAPICall(call.GetXMLMessage(), out XMLResult, "."))
            {
                Result = XmlHelper.Deserialize<LookupGroupOUResult>(XMLResult);
            }
            if (Result != null)
            {
                return Result.GroupOUID;
            }
            else
            {
                return 0;
            }
        }

        public ServiceStatus State
        {
            get
            {
                // Only the first read contacts the service. The outcome, whether success or
                // failure, is stored for all later reads on this instance.
                if (_state == null)
                {
                    string XMLResult;

                    // A plain ServiceCall carries the default Status type, so this sends the
                    // status query.
                    ServiceCall Call = new ServiceCall();

                    if (PMP_Interprocess_Client.PMPIPCAdminAPICall(Call.GetXMLMessage(), out XMLResult, "."))
                    {
                        try
                        {
                            _state = XmlHelper.Deserialize<ServiceStatus>(XMLResult);
                        }
                        catch (Exception)
                        {
                            // A reply that cannot be parsed still shows the service answered, so a
                            // default status marked reachable is used instead.
                            _state = new ServiceStatus();
                            _state.Reachable = true;
                        }

                        // Reachable is set after either branch and overrides whatever the reply
                        // carried, since a successful send already shows the service was reached.
                        _state.Reachable = true;
                    }
                    else
                    {
                        // Unreachable placeholder. It is cached too, so this instance does not
                        // retry.
                        _state = new ServiceStatus() { Reachable = false, HasConnectivity = BoolEnum.False, Version = "" };
                    }
                }
                return _state;
            }
        }

        #region IPC API CALLS

        /// <summary>
        /// The root name ServiceCall keeps every request under the same element; the service tells
        /// requests apart by the Type attribute, here HandleHeldJob.
        /// </summary>
        [XmlRoot("ServiceCall")]
        public class HandleHeldJobCall : ServiceCall
        {
            public HandleHeldJobCall() : base()
            {
                Type = CallType.HandleHeldJob;
            }

            public JobState Action { get; set; }
            public int JobLogID { get; set; }

            public BoolEnum PrePaid { get; set; }
            public int NewBalanceID { get; set; }
        }

        [XmlRoot("HeldJobResult")]
        public class HandleHeldJobCallResult
        {
            public ReleaseJobResult Result;
        }
        #endregion

        #region COMMON TYPES

        /// <summary>
        /// Results of a held-job request. XmlEnum makes each value travel as a digit, for example
        /// InSufficientBalance as "3", so the numbers must match what the service writes.
        /// </summary>
        public enum ReleaseJobResult
        {
            [XmlEnum("0")]
            Success,
            [XmlEnum("1")]
            NotInQueue,
            [XmlEnum("2")]
            NoLongerHeld,
            [XmlEnum("3")]
            InSufficientBalance,
            [XmlEnum("4")]
            CouldNotReachService,
            [XmlEnum("5")]
            UnknownError
        }
        #endregion
    }
}

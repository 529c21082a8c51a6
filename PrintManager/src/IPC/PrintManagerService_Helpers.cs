/*
 * Request message types for the service client. Each class sets its CallType in the constructor,
 * adds the fields that request needs, and is turned into XML by the shared GetXMLMessage. Every
 * derived message is rooted at the ServiceCall element, so the Type attribute is what identifies
 * the request to the service.
 */
using System;
using PrintManager.Printing;
using PrintManager.Common;
using System.Xml.Serialization;
using PrintManager.XML;

namespace PrintManager.IPC
{
    /// <summary>
    /// Base message. Used on its own it is the status query, since Status is the default Type.
    /// </summary>
    public class ServiceCall
    {
        [XmlAttribute("Type")]
        public CallType Type { get; set; }
        public ServiceCall()
        {
            this.Type = CallType.Status;
        }

        /// <summary>
        /// Serializes with the runtime type, so a derived message's own properties are included
        /// even though the method sits on the base class.
        /// </summary>
        public string GetXMLMessage()
        {
            return XmlHelper.SerializeMinimal(this.GetType(), this);
        }
    } 

    #region Login
    [XmlRoot("ServiceCall")]
    public class AuthenticationAttempt : ServiceCall
    {
        /// <summary>
        /// Password logon is the default; the Windows-authentication path sets UseWinAuth to True
        /// after construction.
        /// </summary>
        public AuthenticationAttempt() : base()
        {
            this.Type = CallType.LogonRequest;
            UseWinAuth = BoolEnum.False;
        }

        public string Domain { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public BoolEnum UseWinAuth { get; set; }
    }

    [XmlRoot("ServiceCall")]
    public  class LookupUserAttempt:ServiceCall
    {
        public LookupUserAttempt() : base()
        {
            this.Type = CallType.LookupUser;
        }

        public string Domain { get; set; }
        public string UserName { get; set; }
    }

    [XmlRoot("ServiceCall")]
    public class LookupGroupOUAttempt: ServiceCall
    {
        public LookupGroupOUAttempt() : base()
        {
            this.Type = CallType.LookupGroupOU;
        }

        public string Domain { get; set; }
        public string GroupOUName { get; set; }
        
        public BoolEnum IsOU { get; set; }
    }
    #endregion

    #region Web Printing
    #region WebPrintCallMessages
    [XmlRoot("ServiceCall")]
    public class ProcessWebPrintCall : ServiceCall
    {
        public ProcessWebPrintCall() : base()
        {
            this.Type = CallType.ProcessWebPrint;
        }

        public int UserID { get; set; }
        public int WinJobID { get; set; }

        /// <summary>
        /// The enum property is hidden from XML and sent through CoverSheetSerializer, so the flags
        /// travel as one integer under the CoverSheet element rather than as names.
        /// </summary>
        [XmlIgnore()]
        public CoverSheetFlags CoverSheet { get; set; }
        [XmlElement("CoverSheet")]
        public int CoverSheetSerializer
        {
            // The cast in both directions keeps combined flags intact, since the integer holds
            // every set bit.
            get { return (int)CoverSheet; }
            set { CoverSheet = (CoverSheetFlags)value; }
        }
        public int CoverSheetWinJobID { get; set; }

        
    }

    [XmlRoot("ServiceCall")]
    public class CommitWebPrintCall : ServiceCall
    {
        public CommitWebPrintCall() : base()
        {
            this.Type = CallType.CommitWebPrint;
        }

        public int ProjectID { get; set; }
        public String Comments { get; set; }
        public BillableOption Billable { get; set; }
        public JobState State { get; set; }
        public int JobLogID { get; set; }
    }
    #endregion
    #endregion

    #region Payments

    [XmlRoot("ServiceCall")]
    public class PaymentRecieptCall : ServiceCall
    {
        public PaymentRecieptCall()
            : base()
        {
            this.Type = CallType.PaymentReciept;
        }

        public int PaymentId { get; set; }

        public string Email { get; set; }

    }

    #endregion

}

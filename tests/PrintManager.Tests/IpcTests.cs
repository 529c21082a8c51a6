/*
 * Tests the client side of the local service's named-pipe protocol. The constructor points the
 * static PMP_Interprocess_Client.PipeName at a fresh name for each test, so PrintManagerService
 * calls can only reach a StandInService that the test itself starts. Call makes one named request
 * and flattens the answer to text. That lets one Theory check the fallback each call returns when
 * nothing listens, and another check the exact XML each call writes when StandInService runs.
 * Dispose stops any service that was started and restores the old pipe name.
 */
using System;
using System.Linq;
using PrintManager.Common;
using PrintManager.IPC;
using PrintManager.Printing;
using PrintManagerServiceStandIn;
using Xunit;

namespace PrintManager.Tests
{
    /// <summary>
    /// The local-service client over its named pipe, with the stand-in service (stubs/PrintManagerService)
    /// run in this process on a pipe name of the test's own.
    /// </summary>
    public class IpcTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the pipe name as it
        /// was before the constructor replaces it. Dispose relies on it to restore that name.
        /// </summary>
        private readonly string defaultPipeName = PMP_Interprocess_Client.PipeName;
        private StandInService service;

        public IpcTests()
        {
            // PipeName is static, so the change applies to every client in the process. The "N"
            // format gives 32 hex digits with no dashes, so each test instance gets its own pipe
            // name.
            PMP_Interprocess_Client.PipeName = "pmtest" + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            // Stays null in tests that never call StartService, such as the fallback Theory; the
            // null check covers that.
            service?.Dispose();
            PMP_Interprocess_Client.PipeName = defaultPipeName;
        }

        private void StartService()
        {
            // Listens on the test's own pipe name. It must be called before any client call that
            // should be answered.
            service = StandInService.Start(PMP_Interprocess_Client.PipeName);
        }

        /// <summary>
        /// Makes one call as a caller would and tells its result as text.
        /// </summary>
        private static string Call(string call)
        {
            // A new client is made for each call. ReleaseHeldPrintJob, DeleteHeldPrintJob and
            // SendReciept are reached through the type name below, so they need no instance.
            var client = new PrintManagerService();
            switch (call)
            {
                case "State":
                    var state = client.State;
                    // Concatenating a null or empty Version adds nothing, which is why the
                    // no-service fallback ends in a bare space: "False False ".
                    return state.Reachable + " " + state.HasConnectivity + " " + state.Version;
                case "AuthenticateUser":
                    var logon = client.AuthenticateUser("D", "u", "p");
                    return logon.Result + " " + logon.UserID;
                case "AuthenticateUserByWinAuth":
                    var winLogon = client.AuthenticateUserByWinAuth("D", "u");
                    return winLogon.Result + " " + winLogon.UserID;
                case "LookupUser":
                    return client.LookupUser("D", "u").ToString();
                case "LookupGroupOU":
                    return client.LookupGroupOU("D", "g", true).ToString();
                case "ReleaseHeldPrintJob":
                    // The expected request shows how the arguments land: 42 becomes JobLogID, true
                    // becomes PrePaid 1, and 7 becomes NewBalanceID.
                    return PrintManagerService.ReleaseHeldPrintJob(42, ".", true, 7).ToString();
                case "DeleteHeldPrintJob":
                    return PrintManagerService.DeleteHeldPrintJob(42, ".").ToString();
                case "DeleteHeldPrintJob on another machine":
                    return PrintManagerService.DeleteHeldPrintJob(42, "otherhost").ToString();
                case "ProcessWebPrint":
                    // The first two arguments map in reverse order: the expected request carries
                    // WinJobID 2 and UserID 1. The last argument becomes CoverSheetWinJobID 3.
                    return client.ProcessWebPrint(2, 1, CoverSheetFlags.CoverSheet, 3).Error.ToString();
                case "CommitWebPrint":
                    // The expected request places these values as JobLogID 5, State 7, ProjectID
                    // 0, Comments c and Billable 2. Its elements appear in a different order from
                    // the arguments.
                    return client.CommitWebPrint(5, JobState.HoldForWebRelease, 0, "c", BillableOption.UserChoice).ToString();
                case "SendReciept":
                    var receipt = PrintManagerService.SendReciept(9, "a@b");
                    // A null ErrorMessage is written as the word "null" so the fallback check
                    // tells it apart from an empty message.
                    return receipt.Result + " " + (receipt.ErrorMessage ?? "null");
            }
            // An unknown call name throws rather than returning text. A misspelled InlineData
            // value therefore fails its test instead of passing against nothing.
            throw new ArgumentException(call);
        }

        [Fact]
        public void AuthenticateUserReturnsWhatTheServiceAnsweredForEachCallInARow()
        {
            StartService();

            // Each of 500 calls in a row uses a fresh client against the same running service, and
            // every one must get its own full answer.
            for (var i = 0; i < 500; i++)
            {
                var result = new PrintManagerService().AuthenticateUser("CORP", "alice", "secret");

                // The stand-in accepts any password and gives the sum of the name's character codes as the id.
                Assert.Equal(PrintManagerService.AuthenticationResult.LoginResult.Success, result.Result);
                // Worked: the character codes of "alice" are 97+108+105+99+101 = 510.
                Assert.Equal(510, result.UserID);
            }
        }

        [Theory]
        [InlineData("State", "False False ")]
        [InlineData("AuthenticateUser", "Error 0")]
        [InlineData("AuthenticateUserByWinAuth", "Error 0")]
        [InlineData("LookupUser", "0")]
        [InlineData("LookupGroupOU", "0")]
        [InlineData("ReleaseHeldPrintJob", "CouldNotReachService")]
        [InlineData("DeleteHeldPrintJob", "CouldNotReachService")]
        // Pipes to another machine are Windows-only: under mono this fails before any connection.
        [InlineData("DeleteHeldPrintJob on another machine", "CouldNotReachService")]
        [InlineData("ProcessWebPrint", "PrintServiceUnreachable")]
        [InlineData("CommitWebPrint", "CouldNotReachService")]
        [InlineData("SendReciept", "CouldNotContactService null")]
        public void WithNoServiceEachCallReturnsItsFallback(string call, string fallback)
        {
            // No service is started, so nothing listens on this test's pipe; the call must return
            // its fallback rather than throw.
            Assert.Equal(fallback, Call(call));
        }

        [Theory]
        [InlineData("State", "<ServiceCall Type=\"Status\" />")]
        [InlineData("ReleaseHeldPrintJob", "<ServiceCall Type=\"HandleHeldJob\"><Action>1</Action><JobLogID>42</JobLogID><PrePaid>1</PrePaid><NewBalanceID>7</NewBalanceID></ServiceCall>")]
        [InlineData("AuthenticateUser", "<ServiceCall Type=\"LogonRequest\"><Domain>D</Domain><UserName>u</UserName><Password>p</Password><UseWinAuth>0</UseWinAuth></ServiceCall>")]
        [InlineData("AuthenticateUserByWinAuth", "<ServiceCall Type=\"LogonRequest\"><Domain>D</Domain><UserName>u</UserName><UseWinAuth>1</UseWinAuth></ServiceCall>")]
        [InlineData("LookupUser", "<ServiceCall Type=\"LookupUser\"><Domain>D</Domain><UserName>u</UserName></ServiceCall>")]
        [InlineData("LookupGroupOU", "<ServiceCall Type=\"LookupGroupOU\"><Domain>D</Domain><GroupOUName>g</GroupOUName><IsOU>1</IsOU></ServiceCall>")]
        [InlineData("ProcessWebPrint", "<ServiceCall Type=\"ProcessWebPrint\"><UserID>1</UserID><WinJobID>2</WinJobID><CoverSheet>1</CoverSheet><CoverSheetWinJobID>3</CoverSheetWinJobID></ServiceCall>")]
        [InlineData("CommitWebPrint", "<ServiceCall Type=\"CommitWebPrint\"><ProjectID>0</ProjectID><Comments>c</Comments><Billable>2</Billable><State>7</State><JobLogID>5</JobLogID></ServiceCall>")]
        [InlineData("SendReciept", "<ServiceCall Type=\"PaymentReciept\"><PaymentId>9</PaymentId><Email>a@b</Email></ServiceCall>")]
        public void EachCallSendsItsServiceCall(string call, string request)
        {
            StartService();

            Call(call);

            // Received holds the raw request text. Single requires exactly one request per call,
            // and string equality makes element order and attribute quoting part of the contract.
            Assert.Equal(request, service.Received.Single());
        }
    }
}

/*
 * Closes ground shipments through the CloseService SOAP service for everything up to the current
 * time, then prints the result and saves and opens any manifest that comes back. CloseGround
 * builds the request with CreateGroundCloseRequest, which takes credentials from
 * SetWebAuthenticationDetail. It calls the service and, on an acceptable severity, passes the
 * reply to ShowGroundCloseReply. That method hands the manifest to SaveManifest, which writes it
 * to disk and then calls DisplayManifest. Errors go to the console instead of being rethrown.
 */
using System;
using System.Web.Services.Protocols;
using DortaTia.CloseSrv;

namespace DortaTia
{
    public class CloseHelper
    {
        #region CloseGround

        /// <summary>
        /// Returns null when the service call throws, because reply starts as null. Once the call
        /// succeeds, the reply is returned whatever its severity.
        /// </summary>
        public GroundCloseReply CloseGround()
        {
            GroundCloseReply reply = null;               
            GroundCloseRequest request = CreateGroundCloseRequest();                   
         
            CloseService service = new CloseService(); 
                                  
            try
            {                
                
                //
                // Call the Ground Close web service 
                //
                reply = service.groundClose(request);                
                // Any other severity skips manifest handling but still reaches ShowNotifications
                // below.
                if (reply.HighestSeverity == NotificationSeverityType.SUCCESS || reply.HighestSeverity == NotificationSeverityType.NOTE || reply.HighestSeverity == NotificationSeverityType.WARNING)
                {
                    ShowGroundCloseReply(reply);
                }
               
                //
                // This is the call to show the notifications (returned in the reply object).
                // Even on successful requests, there may be information in the notifications.
                //
                ShowNotifications(reply);
                 
             }
            catch (SoapException e)
            {               
                // A SOAP fault carries the service's error text in Detail rather than in Message;
                // a fault with no detail element falls back to the message.
                Console.WriteLine(e.Detail?.InnerText ?? e.Message);
            }
            catch (Exception e)
            {               
                // A failure while saving or opening the manifest after a successful call is also
                // caught here, so the non-null reply is still returned.
                Console.WriteLine(e.Message);    
            }

            return reply;
        }

        private static void ShowGroundCloseReply(GroundCloseReply reply)
        {
            Console.WriteLine("Ground Close Reply details:");           

            // A reply without a manifest prints only the header line.
            if (reply.Manifest != null)
            {
                Console.WriteLine(reply.Manifest.FileName);
                SaveManifest(reply.Manifest.FileName, reply.Manifest.File);
               
            }
           

        }

        static void SaveManifest(string manifestFileName, byte[] manifestFile)
        {   
            // The file name comes from the service and gets ".txt" appended inside a fixed
            // directory, so a manifest named X is written as X.txt.
            string docPath = "e:\\shipclerk\\" + manifestFileName + ".txt";
            // FileMode.Create overwrites an existing file with the same name.
            System.IO.FileStream streamcsv = new System.IO.FileStream(docPath, System.IO.FileMode.Create);
            try
            {
                streamcsv.Write(manifestFile, 0, manifestFile.Length);
            }
            finally
            {
                // Closing in finally releases the file even if the write fails, and it must be
                // released before another program opens it below.
                streamcsv.Close();
            }
            DisplayManifest(docPath);
        }
      

        static void DisplayManifest(string manifestPath)
        {
            
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(manifestPath);
            start.UseShellExecute = true;
            // With UseShellExecute and the "open" verb, the operating system opens the path with
            // the program associated with .txt files rather than running it.
            start.Verb = "open";
            System.Diagnostics.Process.Start(start);
        }

        private static void ShowNotifications(GroundCloseReply reply)
        {
            Console.WriteLine("Notifications");
            // Notifications are numbered from 0 in the printed output.
            for (int i = 0; i < reply.Notifications.Length; i++)
            {
                Notification notification = reply.Notifications[i];
                Console.WriteLine("Notification no. {0}", i);               
                Console.WriteLine(" Severity: {0}", notification.Severity);             
                Console.WriteLine(" Code: {0}", notification.Code);            
                Console.WriteLine(" Message: {0}", notification.Message);             
                Console.WriteLine(" Source: {0}", notification.Source);
                
            }
        }

        private static GroundCloseRequest CreateGroundCloseRequest()
        {
            // Account and meter come from this AccountDetails instance, while
            // SetWebAuthenticationDetail creates a separate one for the key and password.
            AccountDetails accountData = new AccountDetails(true);
            GroundCloseRequest request = new GroundCloseRequest();            
            request.WebAuthenticationDetail = SetWebAuthenticationDetail();
            
            request.ClientDetail = new ClientDetail();
            request.ClientDetail.AccountNumber = accountData.Account;
            request.ClientDetail.MeterNumber = accountData.Meter;
            
            request.TransactionDetail = new TransactionDetail();
            request.TransactionDetail.CustomerTransactionId = "***Ground Close Request using VC#***";

            request.Version = new VersionId();

            request.TimeUpToWhichShipmentsAreToBeClosed = System.DateTime.Now;
            // The XML proxy serializes the close time only when this Specified flag is true;
            // without it, the time would be left out of the request.
            request.TimeUpToWhichShipmentsAreToBeClosedSpecified = true;

            return request;
        }

        private static WebAuthenticationDetail SetWebAuthenticationDetail()
        {
            AccountDetails accountData = new AccountDetails(true);
            WebAuthenticationDetail WebAuthenticationDetail = new WebAuthenticationDetail();
            WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
            WebAuthenticationDetail.UserCredential.Key = accountData.Key;
            WebAuthenticationDetail.UserCredential.Password = accountData.Password;
            return WebAuthenticationDetail;
        }
       
        #endregion 
    }
}

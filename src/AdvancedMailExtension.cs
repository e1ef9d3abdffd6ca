using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends mail built from stored assets: a .smtp server setting and a .mail template are loaded from
/// Resources, filled in, and handed to SmtpClient for a background send.
/// </summary>
public static class AdvancedMailExtension
{
    public static bool HataVar;

    private static System.Net.Security.RemoteCertificateValidationCallback cm;

    /// <summary>
    /// Sends the message to the specified server.
    /// </summary>
    /// <param name="SmtpServerName">Name of the SmtpServer resource object (appended by .smtp).</param>
    /// <param name="MailTemplateName">Name of the MailTemplate resource object (appended by .mail).</param>
    public static void sendMessage(string SmtpServerName, string MailTemplateName, bool debugMode = false)
    {
        // Each load goes through ByteArrayToObject, so a server or template whose bytes cannot be
        // deserialized comes back as null.
        SMTPServer server = getServer(SmtpServerName, debugMode);
        MailTemplate template = getTemplate(MailTemplateName, debugMode);

        Debug.Log(GameObject.Find("SCRIPTS").GetComponent<GUIScript>().hangimailSablonu);
        // A value of exactly 1 selects the first form and body. Any other value, including 0,
        // selects the Offer form and body.
        if (GameObject.Find("SCRIPTS").GetComponent<GUIScript>().hangimailSablonu == 1)
        {
            if (GameObject.Find("toMailInputField").GetComponent<InputField>().text != null)
            {
                // The address typed on screen replaces the stored recipient. Subject, sender, cc,
                // bcc, HTML flag and priority still come from the .mail asset.
                template.to = GameObject.Find("toMailInputField").GetComponent<InputField>().text;
            }
            template.body = GameObject.Find("SCRIPTS").GetComponent<myEmailTemplateString>().myMailTemplate;
        }
        else
        {
            if (GameObject.Find("toMailInputFieldOffer").GetComponent<InputField>().text != null)
            {
                template.to = GameObject.Find("toMailInputFieldOffer").GetComponent<InputField>().text;
            }
            template.body = GameObject.Find("SCRIPTS").GetComponent<myEmailTemplateStringOffer>().myMailTemplate;
        }

        send(server, template, debugMode);
    }

    /// <summary>
    /// Sends the message to the specified server.
    /// </summary>
    /// <param name="SmtpServerName">Name of the SmtpServer resource object (appended by .smtp).</param>
    /// <param name="MailTemplateName">Name of the MailTemplate resource object (appended by .mail).</param>
    public static void sendMessage(string SmtpServerName, string MailTemplateName, ReplacementInstructions replacementInstructions, bool replaceSubject = true, bool debugMode = false)
    {
        SMTPServer server = getServer(SmtpServerName, debugMode);
        MailTemplate template = getTemplate(MailTemplateName, debugMode);

        string subject = template.subject;
        string body = template.body;

        // Keys are applied in dictionary order, and each one runs over the result of the previous
        // one. With "{a}"->"{b}" and "{b}"->"x", the text "{a}" ends as "x" or "{b}" depending on
        // which key comes first.
        Dictionary<string, string> replacements = replacementInstructions.getAllReplacements();

        foreach (KeyValuePair<string, string> entry in replacements)
        {
            body = body.Replace(entry.Key, entry.Value);
            // With replaceSubject false, the subject is sent exactly as stored.
            if (replaceSubject)
            {
                subject = subject.Replace(entry.Key, entry.Value);
            }
        }
        template.subject = subject;
        template.body = body;
        send(server, template, debugMode);
        
    }

    /// <summary>
    /// Sends the message with the specified SMTPServer.
    /// </summary>
    /// <param name="smtp">SMTPServer object.</param>
    /// <param name="mail">MailTemplate object.</param>
    private static void send(SMTPServer smtp, MailTemplate mail, bool DebugMode)
    {
        SmtpClient client = smtp.getSmtpClient();
        MailMessage message = mail.getMailMessage();
        // This token is what the completion callback checks. Only "AdvancedMailExtension", which
        // is set in debug mode, gets logged there.
        string userState = "AdvancedMail";

        if (DebugMode)
            userState = userState + "Extension";
        
        // The handler is attached before SendAsync starts, so completion cannot fire before anyone
        // is listening.
        client.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
        try {

            // This callback is process-wide on ServicePointManager, not tied to this client. Here
            // a certificate passes only when there are no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; }
            );

            // SendAsync returns at once and the outcome arrives in SendCompletedCallback. The
            // catch only sees errors raised while starting the send.
            client.SendAsync(message, userState);
            
        }
        catch (Exception e) {
            Debug.LogException(e);
        }
    }

    private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
    {
        // Get the unique identifier for this asynchronous operation.
        string token = (string)e.UserState;
        // Sends started without debug mode carry "AdvancedMail" and are not logged here at all.
        if (token == "AdvancedMailExtension") {          
            if (e.Cancelled)
            {
                Debug.Log(token + " Send canceled.");
            }
            else if (e.Error != null)
            {
                Debug.Log(token + " " + e.Error.ToString());
            }
            else
            {
                Debug.Log(token + " Message sent.");
            }
        }
    }

    /// <summary>
    /// Gets the server.
    /// </summary>
    /// <param name="name">Name of the SmtpServer resource object.</param>
    /// <returns>An SMTPServer instance.</returns>
    private static SMTPServer getServer(string name, bool debugMode)
    {
        // The path is the name plus ".smtp": "Office" loads the Resources asset "Office.smtp",
        // whose bytes must hold a serialized SMTPServer.
        TextAsset smtpServerData = Resources.Load(name + ".smtp") as TextAsset;
        SMTPServer server = (SMTPServer)ByteArrayToObject(smtpServerData.bytes);
        if (debugMode)
            Debug.Log("Got server");
        return server;
    }

    /// <summary>
    /// Gets the Template.
    /// </summary>
    /// <param name="name">Name of the MailTemplate resource object.</param>
    /// <returns>An MailTemplate instance.</returns>
    public static MailTemplate getTemplate(string name, bool debugMode)
    {
        // The path is the name plus ".mail", and the bytes must hold a serialized MailTemplate.
        TextAsset templateData = Resources.Load(name + ".mail") as TextAsset;
        MailTemplate template = (MailTemplate)ByteArrayToObject(templateData.bytes);
        if (debugMode)
            Debug.Log("Got template");
        return template;
    }

    /// <summary>
    /// Converts byte array to a Object.
    /// </summary>
    /// <param name="_ByteArray">Array which contains the object.</param>
    /// <returns>Object.</returns>
    private static object ByteArrayToObject(byte[] _ByteArray)
    {
        // Any failure, including a type rejected by MailDataBinder, is logged and ends in a null
        // return.
        try {
            MemoryStream _MemoryStream = new MemoryStream(_ByteArray);
            BinaryFormatter _BinaryFormatter = new BinaryFormatter();
            _BinaryFormatter.Binder = new MailDataBinder();
            _MemoryStream.Position = 0;
            return _BinaryFormatter.Deserialize(_MemoryStream);
          
        }
        catch (Exception _Exception) {
            Debug.Log("Exception caught in process: " + _Exception.ToString());
        }
        return null;
    }

    /// <summary>
    /// Restricts deserialization to the mail configuration types.
    /// </summary>
    private sealed class MailDataBinder : SerializationBinder
    {
        /// <summary>
        /// Only the full type name is compared and the assembly name is ignored, so stored data
        /// still binds after the types move to another assembly.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SMTPServer).FullName)
                return typeof(SMTPServer);
            if (typeName == typeof(MailTemplate).FullName)
                return typeof(MailTemplate);
            if (typeName == typeof(MailPriority).FullName)
                return typeof(MailPriority);
            // Any type not listed aborts the whole deserialization, and ByteArrayToObject then
            // returns null.
            throw new SerializationException("Unexpected type in mail data: " + typeName);
        }
    }
	
}

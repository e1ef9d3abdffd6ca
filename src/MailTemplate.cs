using System;
using System.Net.Mail;

/// <summary>
/// Stored in .mail assets with BinaryFormatter, which records the private fields by name. Renaming
/// or retyping a field can stop existing assets from loading.
/// </summary>
[System.Serializable]
public class MailTemplate
{
    private bool _isHTML;
    private MailPriority _priority;
    /// <summary>
    /// Deserialization overwrites every stored field, so these defaults apply only to instances
    /// made with the constructor.
    /// </summary>
    private string _name = "New Mail-Template";
    private string _fromName = string.Empty;
    private string _fromAddress = string.Empty;
    private string _to = string.Empty;
    private string _cc = string.Empty;
    private string _bcc = string.Empty;
    private string _subject = string.Empty;
    private string _body = string.Empty;
	/// <summary>
    /// Same as 'MailTemplate'.
    /// </summary>
    /// <returns>MailTemplate instance with default configuration.</returns>
	public MailTemplate ()
	{
	}
	
	/// <summary>
    /// Identifier from Template.
    /// </summary>
    /// <returns>Actual Template identifier.</returns>
    public string name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

	/// <summary>
    /// Displayname from sender.
    /// </summary>
    /// <returns>Actual senders' displayname.</returns>
    public string fromName
	{
		get
		{
			return _fromName;
		}
		set
		{
			_fromName = value;
		}
	}
	
	/// <summary>
    /// Sender address.
    /// </summary>
    /// <returns>Actual sender address.</returns>
    public string fromAddress
	{
		get
		{
			return _fromAddress;
		}
		set
		{
			_fromAddress = value;
		}
	}
	
	/// <summary>
    /// Recipient.
    /// </summary>
    /// <returns>Actual recipient.</returns>
    public string to
	{
		get
		{
			return _to;
		}
		set
		{
			_to = value;
		}
	}
	
	/// <summary>
    /// Carbon copy recipients.
    /// </summary>
    /// <returns>Actual recipients.</returns>
    public string cc
	{
		get
		{
			return _cc;
		}
		set
		{
			_cc = value;
		}
	}
	
	/// <summary>
    /// Blind carbon copy recipients.
    /// </summary>
    /// <returns>Actual recipients.</returns>
    public string bcc
	{
		get
		{
			return _bcc;
		}
		set
		{
			_bcc = value;
		}
	}
	
	/// <summary>
    /// Message subject.
    /// </summary>
    /// <returns>Actual message subject.</returns>
    public string subject
	{
		get
		{
			return _subject;
		}
		set
		{
			_subject = value;
		}
	}
	
	/// <summary>
    /// Message body.
    /// </summary>
    /// <returns>Actual message body.</returns>
	public string body
	{
		get
		{
			return _body;
		}
		set
		{
			_body = value;
		}
	}
	
	/// <summary>
    /// Is message body HTML.
    /// </summary>
    /// <returns>Actual HTML state.</returns>
    public bool isHTML
	{
		get
		{
			return _isHTML;
		}
		set
		{
			_isHTML = value;
		}
	}
	
	/// <summary>
    /// Message priority.
    /// </summary>
    /// <returns>Actual message priority.</returns>
    public MailPriority mailPriority
	{
		get
		{
			return _priority;
		}
		set
		{
			_priority = value;
		}
	}
	
	/// <summary>
    /// Generates an 'MailMessage' from the template.
    /// </summary>
    /// <returns>'MailMessage' object with defined attributes in the instance.</returns>
    public MailMessage getMailMessage()
	{
		MailMessage mailMessage;
		// MailAddress throws on an empty or malformed address, so sender and recipient must both
		// be set. The recipient field takes exactly one address.
		MailAddress from = new MailAddress(_fromAddress, _fromName);
		MailAddress to = new MailAddress(_to);
		mailMessage = new MailMessage(from, to);
		if (_cc != string.Empty && _cc != null)
		{
			if (_cc.Contains(";"))
			{
				string[] ccAddresses = _cc.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string address in ccAddresses)
                {
                    mailMessage.CC.Add(new MailAddress(address));
                }
			}
			else
			{
				mailMessage.CC.Add(new MailAddress(_cc));
			}
		}
		// Bcc follows the same ';' rule as Cc.
		if (_bcc != string.Empty && _bcc != null)
		{
			if (_bcc.Contains(";"))
			{
				string[] bccAddresses = _bcc.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string address in bccAddresses)
                {
                    mailMessage.Bcc.Add(new MailAddress(address));
                }
			}
			else
			{
				mailMessage.Bcc.Add(new MailAddress(_bcc));
			}
		}
		mailMessage.Subject = _subject;
		mailMessage.Body = _body;
		// The HTML flag comes only from the stored template, so a body filled in from the form is
		// sent in whatever format the asset says.
		mailMessage.IsBodyHtml = _isHTML;
		// An unset priority is MailPriority.Normal, the enum's zero value.
		mailMessage.Priority = _priority;
		return mailMessage;
	}
}

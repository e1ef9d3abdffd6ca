using System;
using System.Net;
using System.Net.Mail;

/// <summary>
/// Stored in .smtp assets with BinaryFormatter. The field defaults below apply only to instances
/// made with the constructor, because deserialization overwrites every stored field.
/// </summary>
[System.Serializable]
public class SMTPServer
{
    private bool _enableSSL;
    private bool _useDefaultCredentials;
    private string _name = "New SMTP-Configuration";
    private string _host = "mail.mailhost.example";
    /// <summary>
    /// 587 is the usual mail submission port.
    /// </summary>
    private int _port = 587;
    private string _user = "info@mailhost.example";
    private string _pass = "SMTP_PASSWORD_PLACEHOLDER";
    /// <summary>
    /// In milliseconds, so 100000 is 100 seconds.
    /// </summary>
    private int _timeout = 100000;
	
    /// <summary>
    /// Same as 'SMTPServer'.
    /// </summary>
    /// <returns>SMTPServer instance with default configuration.</returns>
	public SMTPServer ()
	{
	}
	
	/// <summary>
    /// Identifier for the SMTP Server object.
    /// </summary>
    /// <returns>Actual SMTP identifier.</returns>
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
    /// Host of the SMTP Server.
    /// </summary>
    /// <returns>Actual SMTP host.</returns>
    public string host
    {
        get
        {
            return _host;
        }
        set
        {
            _host = value;
        }
    }
	
	/// <summary>
    /// Port of the SMTP Server.
    /// </summary>
    /// <returns>Actual SMTP port.</returns>
    public int port
    {
        get
        {
            return _port;
        }
        set
        {
            _port = value;
        }
    }
	
	/// <summary>
    /// Enables SSL or TLS encryption.
    /// </summary>
    /// <returns>Actual state regarding encryption.</returns>
    public bool enableSSL
    {
        get
        {
            return _enableSSL;
        }
        set
        {
            _enableSSL = value;
        }
    }
	
	/// <summary>
    /// Username for the SMTP Server object.
    /// </summary>
    /// <returns>Actual username.</returns>
    public string user
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;   
        }
    }
	
	/// <summary>
    /// Password for the SMTP Server object.
    /// </summary>
    /// <returns>Actual password.</returns>
    public string pass
    {
        get
        {
            return _pass;
        }
        set
        {
            _pass = value;   
        }
    }
	
	/// <summary>
    /// Use default credentials.
    /// </summary>
    /// <returns>Choice for using default or specific credentials.</returns>
    public bool useDefaultCredentials
	{
		get
		{
			return _useDefaultCredentials;
		}
		set
		{
			_useDefaultCredentials = value;   
		}
	}
	
	/// <summary>
    /// Tiemout duration of the SMTP Server object.
    /// </summary>
    /// <returns>Actual timeout in milliseconds.</returns>
    public int timeout
    {
        get
        {
            return _timeout;
        }
        set
        {
            _timeout = value;   
        }
    }
	
	/// <summary>
    /// Generates an 'SmtpClient' from the SMTP Server object.
    /// </summary>
    /// <returns>null if host or port is not set, SmtpClient object with defined attributes otherwise.</returns>
    public SmtpClient getSmtpClient()
	{
		// An empty host or a port of 0 gives null instead of a client.
		if (_host == string.Empty || _port == 0)
		{
			return null;
		}
		return new SmtpClient(_host)
		{
			Port = _port,
			UseDefaultCredentials = _useDefaultCredentials,
            Credentials = _useDefaultCredentials ? System.Net.CredentialCache.DefaultNetworkCredentials : new System.Net.NetworkCredential(_user, _pass),
            EnableSsl = _enableSSL,
			Timeout = _timeout
		};
	}
}

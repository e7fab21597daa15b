/// <summary>
/// MD5 of a string: set Value, read FingerPrint (32 lower-case hex digits). The string's bytes are
/// taken as MD5ChangingEventArgs takes them, the low 8 bits of each char.
/// </summary>
public class MD5
{
	private string m_value;
	private string m_fingerPrint;

	public string Value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			byte[] data = new MD5ChangingEventArgs(value).NewData;
			byte[] hash;
			using(System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()){
				hash = md5.ComputeHash(data);
			}
			System.Text.StringBuilder text = new System.Text.StringBuilder(32);
			foreach(byte b in hash){
				text.Append(b.ToString("x2"));
			}
			m_fingerPrint = text.ToString();
		}
	}

	public string FingerPrint
	{
		get { return m_fingerPrint; }
	}
}

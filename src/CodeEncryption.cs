/*
 * Converts text to and from Base64 via UTF-8 bytes; the two static helpers are inverses, and null
 * or empty input gives an empty string in both directions.
 */
using System;
using System.Text;

public class CodeEncryption {
	public CodeEncryption ()
	{
	}

	/// <summary>
	/// 解密64
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public static string UnBase64String(string value)
	{
		if (value == null || value == string.Empty)
		{
			return string.Empty;
		}

        // Turns literal backslash-r-backslash-n text into real line breaks, which
        // Convert.FromBase64String skips as whitespace.
        value = value.Replace("\\r\\n", "\r\n");
		
        byte[] TempByte = Convert.FromBase64String(value);
		
        return Encoding.UTF8.GetString(TempByte);
	}

	/// <summary>
	/// 加密64
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public static string ToBase64String(string value)
	{
		if (value == null || value == string.Empty)
		{
			return string.Empty;
		}

		byte[] byteArray = Encoding.UTF8.GetBytes(value);

		return Convert.ToBase64String(byteArray);
	}
}

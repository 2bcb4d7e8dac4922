/*
 * Serializable holder of three public strings, an identifier, a result code and data, each null
 * until assigned.
 */
using System;

[Serializable]
public class UniWebViewNativeResultPayload
{
	public string identifier;
	public string resultCode;
	public string data;
}

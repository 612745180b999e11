/*
 * Mix XORs each byte with a key character and with its own index, keeping the low eight bits, so
 * running it twice restores the bytes and Decode undoes Encode.
 */
using System;
using System.Text;

// 存档加密: 每个字节与KEY值异或后转成Base64, 空字符串仍是空字符串
public class Common
{
	public static string Encode(string text, string key)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		Mix(bytes, key);
		return Convert.ToBase64String(bytes);
	}
	
	public static string Decode(string text, string key)
	{
		byte[] bytes = Convert.FromBase64String(text);
		Mix(bytes, key);
		return Encoding.UTF8.GetString(bytes);
	}
	
	static void Mix(byte[] bytes, string key)
	{
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = (byte)(bytes[i] ^ key[i % key.Length] ^ i);
	}
}

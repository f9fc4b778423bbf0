/*
 * Answers image requests on the TCP media connection. Each received chunk is read as an ASCII JSON
 * table whose uid names a texture under Nukontroller in Resources, and that texture is written
 * back as base64 PNG ending in a newline.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Text;


public class MediaServer : MonoBehaviour 
{
		
	int counter =0;
	public string ressourcesPath = "";
	
	void Start () 
	{
		TcpServer.instance.handleMessageDelegate = HandleMessage;
	}
	
	
	private void HandleMessage(byte[] data, int dataLen, NetworkStream stream)
	{
		string messageReceived = Encoding.ASCII.GetString(data, 0, dataLen);
		Hashtable table = JSON.JsonDecode(messageReceived) as Hashtable;
		string id  = null == table ? null : table["uid"] as string;
		try
		{
			// A missing table, uid or texture leaves tex null; the resulting exception is logged
			// with the id, and nothing is sent back.
			Texture2D tex = Resources.Load("Nukontroller/"+id, typeof(Texture2D)) as Texture2D;
			
			byte[] bytes = tex.EncodeToPNG();	
			string msg = System.Convert.ToBase64String(bytes)+"\n";
			byte[] encoded = System.Text.Encoding.UTF8.GetBytes(msg);
			stream.Write(encoded, 0, encoded.Length);
		}
		catch(System.Exception e)
		{
			Utils.Log("Problem while processing "+id);
			Utils.Log(e.Message);
		}
	}
}

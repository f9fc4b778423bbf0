/*
 * Serves one TCP client: reads up to 512 bytes at a time and passes each chunk, its length and the
 * stream to the handler until the peer closes, then closes the client.
 */
using UnityEngine;
using System.Net.Sockets;
public class TcpWorker
{

	public delegate void HandleMessageDelegate(byte[] data, int dataLen, NetworkStream stream);
	
	const int BUFSIZE = 512; // Size of receive buffer

	TcpClient client;
	HandleMessageDelegate handleMessageDelegate;
	public TcpWorker(TcpClient client, HandleMessageDelegate h)
	{
		this.client = client;
		this.handleMessageDelegate = h;
	}
	
	public void HandleClient()
	{
		byte[] rcvBuffer = new byte[BUFSIZE]; // Receive buffer
		try
		{
			NetworkStream stream = client.GetStream();
			int recvMsgSize = 0;			
			while((recvMsgSize=stream.Read(rcvBuffer, 0, rcvBuffer.Length))>0)
			{
							
				if(handleMessageDelegate != null)
				{
					// The buffer is reused on every read, so the handler must copy what it needs
					// before returning.
					handleMessageDelegate(rcvBuffer, recvMsgSize, stream);
				}
			}
		}
		catch(System.Exception e)
		{
			Utils.Log(e.ToString());
		}
		finally
		{
			client.Close();
		}
	}
}

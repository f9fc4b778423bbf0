/*
 * Starts listening for TCP connections on every interface at the configured port in Awake. A
 * background thread accepts clients and hands each one to a TcpWorker on its own background
 * thread, together with the handler set through handleMessageDelegate.
 */
using UnityEngine;
using System.Threading;
using System.Net;
using System.Net.Sockets;

using System;

internal class TcpServer : MonoBehaviour 
{
		
	private const char separator = '\n';
	public int port = 21569;
	
	public bool running;
	private TcpListener listener = null;
	private Thread receiveThread;
	private TcpWorker.HandleMessageDelegate _handleMessageDelegate;
	
	public TcpWorker.HandleMessageDelegate handleMessageDelegate
	{ set{ _handleMessageDelegate = value; }}
		
	static TcpServer _instance = null;
		
	public static TcpServer instance
	{ get{ return _instance; } }
		
		
	void Awake () 
	{		TcpServer._instance = this;

        this.listener = new TcpListener(IPAddress.Any, port);
		this.listener.Start();
	
		this.receiveThread = new Thread(new ThreadStart(ReceiveLoop));
		this.receiveThread.IsBackground = true;
		running = true;
		this.receiveThread.Start();
	}
		
	void OnApplicationQuit() 
	{
		// Stopping the listener ends a blocked accept with an exception, after which the loop sees
		// running is false and exits.
		running = false;
		listener.Stop();		
	}
	
	public void ReceiveLoop()
	{
		while (this.running)
		{
			try
			{
				TcpClient client = listener.AcceptTcpClient();
				// The handler is captured at accept time, so a client accepted before a handler is
				// set keeps a null one.
				TcpWorker worker = new TcpWorker(client, _handleMessageDelegate);
			
				Thread t = new Thread(new ThreadStart(worker.HandleClient));
				t.IsBackground = true;
				t.Start();
			}
			catch(System.Exception e)
			{
				Debug.Log(e.ToString());
			}
		}
	}
}

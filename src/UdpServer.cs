/*
 * Runs a UDP endpoint on a fixed port and hands received datagrams to Unity's main thread. A
 * background thread blocks in Receive and pushes each datagram, wrapped as a UdpMessage, onto a
 * synchronized queue. Update drains that queue by broadcasting UDPMessageReceived to this object
 * and its children, then sends whatever is in sendingQueue. UdpMessage decodes its bytes as ASCII
 * text and JSON lazily, caching each result.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Collections;
using System.Collections.Generic;


class UdpMessage {
	public byte[] data;
	public IPAddress from;
	public int port;
	
	public UdpMessage(byte[] data, IPAddress from, int port){
		this.data = data;
		this.from = from;
		this.port = port;
	}

	private object _jsonObject;
	public object dataAsJson {
		get{
			if(_jsonObject == null){
				// Decoded on first access and reused afterwards.
				_jsonObject = JSON.JsonDecode(dataAsString);
			}
			return _jsonObject;
		}
	}

	private string _string;
	public string dataAsString{
		get{
			if(_string == null){
				_string = Encoding.ASCII.GetString(data);
			}
			return _string;
		}
	}
}

class UdpServer : MonoBehaviour
{
	public bool running;
	public int port = 21567;

	private static int SEND_BUFFER_SIZE = 28000; // The biggest datagram that we'll send.
	private Thread receiveThread;
	private UdpClient client;
	private Queue sendingQueue;
	private Queue receivingQueue;

	// Singleton
	private static UdpServer _instance;
	public static UdpServer instance{
		get{
			return _instance;
		}
	}

	private void Awake(){
		_instance = this;
		Init();
		receiveThread.Start();
	}

	private void OnApplicationQuit(){
		running = false;
		if(null != client){
			client.Close();
		}
	}

	private void Init(){
		sendingQueue = new Queue();
		// The receive queue is wrapped with Queue.Synchronized because the background thread
		// enqueues while Update dequeues.
		receivingQueue = Queue.Synchronized(new Queue());
		client = new UdpClient(port);
		if(null == client){
			Debug.LogError("Can't open the UDP port " + port);
		}
		client.Client.SendBufferSize = SEND_BUFFER_SIZE;
		receiveThread = new Thread(new ThreadStart(ReceiveLoop));
		// A background thread does not keep the process alive after the application quits.
		receiveThread.IsBackground = true;
		running = true;
	}

	public void ReceiveLoop(){
		while(running){
			try{
				IPEndPoint from = null;
				// Blocks until a datagram arrives. Closing the client in OnApplicationQuit makes
				// this call throw, and the loop then ends because running is false.
				byte[] data = client.Receive(ref from);
				UdpMessage udpMessage = new UdpMessage(data, from.Address, from.Port);
				// Runs on the receive thread, not Unity's main thread: Update broadcasts it.
				receivingQueue.Enqueue(udpMessage);
			}
			catch(Exception exception){
				// Errors are logged and the loop continues, so one failed receive does not stop
				// the thread.
				Debug.Log(exception);
			}
		}
	}

	public void Send(string text, IPAddress address, int port){
		Send(Encoding.UTF8.GetBytes(text), address, port);
	}

	public void Send(byte[] data, IPAddress address, int port){
		// Data over the 28000-byte limit is logged and dropped. For example, 30000 bytes produces
		// the error and nothing is sent.
		if(data.Length > SEND_BUFFER_SIZE){
			Debug.LogError("Trying to send more data than the send buffer size allow: " + data.Length + " > " + SEND_BUFFER_SIZE);
		}
		else{
			client.Send(data, data.Length, new IPEndPoint(address, port));
		}
	}

	private void Update(){
		while(receivingQueue.Count > 0){
			// Messages are queued because BroadcastMessage must run on the main thread.
			// DontRequireReceiver avoids an error when no component handles the message.
			BroadcastMessage("UDPMessageReceived", receivingQueue.Dequeue(), SendMessageOptions.DontRequireReceiver);
		}
		while(sendingQueue.Count > 0){
			UdpMessage udpMessage = sendingQueue.Dequeue() as UdpMessage;
			try{
				// The from address and port of the queued UdpMessage serve as the destination.
				client.Send(udpMessage.data, udpMessage.data.Length, new IPEndPoint(udpMessage.from, udpMessage.port));
			}
			catch(Exception exception){
				Debug.Log(exception);
			}
		}
	}
}

/*
 * Answers the UDP discovery and connection messages of a Nukontroller client. Each incoming
 * message is routed by its type field: ping and whoshere get a pong, and con_req and kon_req get
 * the description from the Nukontroller on the same GameObject. The rdy type and any other type
 * are broadcast to this GameObject and its children. Strings queued with PiggyBackMessage go to
 * whoever sends the next ping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

public class MessageHub : MonoBehaviour
{
	/// <summary>
	/// Time.time of the last UDP message of any type, including ones that fail to parse.
	/// </summary>
	float _lastReceivedMessageTime = 0;
	Queue piggyBackQueue;
	
	static MessageHub _instance;
	
	public float lastReceivedMessageTime
	{ get{ return _lastReceivedMessageTime; } }
	
	public static MessageHub instance
	{
		get{ return _instance; }
	}
	
	void Awake()
	{
		_lastReceivedMessageTime = 0;
		piggyBackQueue = new Queue();
		_instance = this;
	}
	
	public void PiggyBackMessage(string message)
	{
		piggyBackQueue.Enqueue(message);
	}
	
	private string GetKontrollerDef()
	{
		
		Nukontroller nuk = GetComponent<Nukontroller>();
		if(null == nuk)
		{	Debug.LogError("No instances of Nukontroller can be found in this GameObject");}
		string description = nuk.GetDescription();
		return description;
		
	}
	
	private void UDPMessageReceived(UdpMessage udpMessage)
	{
		_lastReceivedMessageTime = Time.time;
		try
		{
			Hashtable table = udpMessage.dataAsJson as Hashtable;
			string type  = table["type"] as string;
			// A null table throws and is logged below; a missing type is null and falls to the
			// default broadcast.
			switch(type)
			{
				case "ping":
				case "whoshere":
					Pong(udpMessage);
					break;
				case "con_req":
					OnConnectionRequest(udpMessage);
					break;
				case "kon_req":
					OnNukontrollerRequest(udpMessage);
					break;
				case "rdy":
					BroadcastMessage("OnNukontrollerReady");
					break;
				default:
					BroadcastMessage("OnNukontrollerStatus", udpMessage);
					break;
					
			}
		}
		catch(System.Exception e)
		{
			Utils.Log(e.Message);
			Utils.Log(udpMessage.dataAsJson);
		}
	}
	
	private void OnConnectionRequest(UdpMessage udpMessage)
	{
		Hashtable answer = new Hashtable();
		answer.Add("type","con_ack");
		// Reports slot 0 and TcpServer's port, where media requests are served.
		answer.Add("slot","0");
		answer.Add("mediaPort",TcpServer.instance.port.ToString());
		answer.Add("def",GetKontrollerDef());
		string str = JSON.JsonEncode(answer);
		UdpServer.instance.Send(str, udpMessage.from, udpMessage.port);
	}
		
	private void Pong(UdpMessage udpMessage)
	{
		Hashtable answer = new Hashtable();
		answer.Add("type","pong");
		answer.Add("desc","unity test app");
		answer.Add("tot_slots","1");
		answer.Add("free_slots","1");
		
		string str = JSON.JsonEncode(answer);
		UdpServer.instance.Send(str, udpMessage.from, udpMessage.port);
		// Queued strings go to the pinging client right after the pong, in queue order, until the
		// queue is empty.
		while(piggyBackQueue.Count >0)
		{
			string msg = piggyBackQueue.Dequeue() as string;
			UdpServer.instance.Send(msg, udpMessage.from, udpMessage.port);
		}
	}
	
	private void OnNukontrollerRequest(UdpMessage udpMessage)
	{
		Hashtable answer = new Hashtable();
		answer.Add("type","kon_def");
		answer.Add("def",GetKontrollerDef());
		
		string str = JSON.JsonEncode(answer);
		UdpServer.instance.Send(str, udpMessage.from, udpMessage.port);
	}
}

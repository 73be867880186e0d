/*
 * Holds the per-connection state for one pooled slot: socket, receive, send and ping buffers,
 * protocol stage, and prebuilt outgoing packets. Clear returns a slot to free, and the constructor
 * also fills the fixed ping reply layout. Send is the shared path for outgoing bytes: it
 * serialises writes under SocketLock, logs them and throttles after bursts. SendMessage fills
 * pktMessage and sends it through Send.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace SmartScreen
{
	#region ClientClass
	public class ClientClass
	{
		public bool flgInUse;
		public bool flgClosing;
		public ClientStateEnum 	State;
		public string			UserName;
		public int 				PartyUUID;
		public int				PartyIndex;
		public DateTime			LastPing;
		public double			Latency;
		private int				DataCount;
		
		
		/// <summary>
		/// 1400 bytes is the upper limit the receive stages enforce on packet length.
		/// </summary>
		public byte[] recvBuffer	= new byte[1400];
		public byte[] sendBuffer	= new byte[1400];
		public byte[] pingBuffer	= new byte[100];
		public Socket workerSocket;

		public int PacketID = 0;
		/// <summary>
		/// Both are set by AGKNet's receive stages; NeedLen -1 marks a type-5 header not yet read.
		/// </summary>
		public int NeedLen;
		public int RecvLen;
		
		public PacketResult		pktResult;
		public PacketMessage pktMessage;
		
		/// <summary>
		/// Guards workerSocket sends so packets from different threads do not interleave.
		/// </summary>
		public object SocketLock = new object();

		//===========================================================================
		public ClientClass()
		{
			// pktMessage is built inside Clear and again on the next line, and both leave an equal
			// fresh packet.
			Clear();
			pktResult = new PacketResult();
			pktMessage = new PacketMessage();
			// Ping reply layout: ints 6, 0, 2 and 1 at offsets 0 to 12, float 0.5 at 16, int 2 at
			// 20 (replaced by the client index after the handshake) and float 0.5 at 24, 28 bytes
			// in all.
			System.BitConverter.GetBytes(6).CopyTo(pingBuffer,0);
			System.BitConverter.GetBytes(0).CopyTo(pingBuffer,4);
			System.BitConverter.GetBytes(2).CopyTo(pingBuffer,8);
			System.BitConverter.GetBytes(1).CopyTo(pingBuffer,12);
			System.BitConverter.GetBytes(0.5F).CopyTo(pingBuffer,16);
			System.BitConverter.GetBytes(2).CopyTo(pingBuffer,20);
			System.BitConverter.GetBytes(0.5F).CopyTo(pingBuffer,24);
		}
		//===========================================================================
		public void Clear()
		{
			flgInUse = false;
			flgClosing = false;
			State = ClientStateEnum.None;
			// Drops the socket reference without closing it; callers close or shut down the socket
			// first where needed.
			workerSocket = null;
			PacketID = 0;
			UserName = "";
			PartyIndex = 0;
			LastPing = DateTime.MinValue;
			Latency = 0;
			DataCount = 0;
			// A fresh PacketMessage discards text left by earlier messages.
			pktMessage = new PacketMessage();
		}
		//===========================================================================
		public void Send(string message)
		{
			// Encodes two bytes per UTF-16 character, not the one byte per character that
			// SendMessage uses.
			byte[] sendBuffer = GetBytes(message);
			this.Send(sendBuffer,sendBuffer.Length);
		}
		//===========================================================================
		public void Send(byte[] buffer, int length)
		{
			string strDat = "";
			
			try
			{
				// A freed slot silently drops sends.
				if (flgInUse == false)
					return;

				lock (SocketLock)
				{
					Log.Add("Sending Data : ");
					for (int I=0; I < buffer.Length-1; I++)
					{
						strDat = strDat + Convert.ToString(buffer[I]) + ",";
					}
					Log.Add(strDat);
					Log.Add("   Length : " + length.ToString());
					workerSocket.Send(buffer,length,SocketFlags.None);
				}

				DataCount += length;
				// Throttle: once more than 512 bytes have gone out, for example two 300-byte
				// messages, the caller sleeps 20 ms and the count restarts.
				if (DataCount > 512) 
				{
					DataCount = 0;
					Thread.Sleep(20);
				}
			}
			catch (Exception EX)
			{
				Log.Add("Error_Client_Send : " + EX.Message);
				Log.Add("Client " + this.UserName + " Disconnected (1000)");
				// Only a client in Game with a party index is freed after a send failure; others
				// keep their slot.
				if (State == ClientStateEnum.Game && this.PartyIndex > 0) 
					Clear();
			}
		}
		//===========================================================================
		public void SendMessage(string Message)
		{
			SendMessage(Message, PktMessageType1.GENERIC, PktMessageType2.GENERIC);	
		}
		//===========================================================================
		public void SendMessage(string Message, PktMessageType1 messageType1, PktMessageType2 messageType2)
		{
			Log.Add("*** SEND MESSAGE ***");
			Log.Add("   Message: " + Message);
			Log.Add("   Type: " + messageType1 + "," + messageType2);
			Log.Add("   Type: " + ((int)messageType1) + "," + ((int)messageType2));
			Log.Add("   Length: " + (Message.Length + 12));
			try
			{
				pktMessage.NetMessageType1 = messageType1;
				pktMessage.NetMessageType2 = messageType2;
				pktMessage.NetMessage = Message;
				// The whole 300-byte buffer is sent whatever the message length; the length prefix
				// at offset 20 marks the text.
				Send (pktMessage.dataBuffer,pktMessage.PacketLen);
			}
			catch (Exception EX)
			{
				Log.Add("Error_NetClass.SendMessage : " + EX.Message);
			}
		}
		//===========================================================================
		private static Byte[] GetBytes(String str)
		{
			Byte[] bytes = new Byte[str.Length*2];
			// BlockCopy copies raw char memory, so the byte order is the machine's.
			Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}
		//===========================================================================
		private static String GetString(Byte[] bytes)
		{
			char[] chars = new char[bytes.Length / 2];
			Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new String(chars);
		}
    
		

	} //End ClientClass
	#endregion
}

/*
 * Runs a TCP server that accepts up to a fixed pool of clients and reads their packets with
 * asynchronous socket callbacks. SetupNet fills the shared Client pool, creates the three receive
 * callbacks and starts listening, and each accepted socket is then driven by a chain of callbacks.
 * OnPacketIDReceived peeks the leading 4-byte ID and picks a handler. OnPacketDataReceived
 * consumes handshake and ping packets, while OnPacketData5Received assembles type-5 packets and
 * hands them to RecvRequest. RecvRequest turns each packet into an AGKmessage for parentForm, and
 * every handler re-arms the 4-byte peek when it finishes.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace SmartScreen
{
	public class AGKNet
	{
		#region Local Variables
		/// <summary>
		/// Fixed pool of client slots; a slot's index (cIndex) is passed as the async state of
		/// every receive so the callbacks can find it again.
		/// </summary>
		public static ClientClass[] Client = new ClientClass[100];
   
		/// <summary>
		/// Delegates built once in SetupNet and reused for every BeginReceive, so they are null
		/// until SetupNet has run.
		/// </summary>
		static AsyncCallback pfnPacketIDCallBack;
		static AsyncCallback pfnPacketDataCallBack;
		static AsyncCallback pfnPacketData5CallBack;
   
		 private static Socket mainSocket;
		/// <summary>
		/// Cleared by Close; OnClientConnect checks it first, so an accept that completes after
		/// shutdown does nothing.
		/// </summary>
		public static bool	networkRunning;
		/// <summary>
		/// A value of 0 when SetupNet runs is replaced by 4503.
		/// </summary>
		public static int	port;
		/// <summary>
		/// Target of processMessage for parsed messages and disconnect errors; the error paths call
		/// it directly, so it must be set before clients connect.
		/// </summary>
		public static frmSmartScreen parentForm;
		#endregion
   
		#region Setup Net
		//=======================================================================
		public static void setParentForm(frmSmartScreen frm) 
		{
			parentForm = frm;
		}
		//=======================================================================
		public static void SetupNet()
		{
			int	I;
      
			try
			{
				// Fills every slot so later code can read flgInUse without a null check.
				for (I=0; I <= Client.GetUpperBound(0); I++)
				{
					Client[I] = new ClientClass();
				}
				pfnPacketIDCallBack = new AsyncCallback(OnPacketIDReceived);
				pfnPacketDataCallBack = new AsyncCallback(OnPacketDataReceived);
				pfnPacketData5CallBack = new AsyncCallback(OnPacketData5Received);
				if (port==0)
				{
					port = 4503;
				}
				// Listens on all IPv4 interfaces with a backlog of 5 pending connections.
				mainSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, port);
				mainSocket.Bind(ipLocal);
				mainSocket.Listen(5);
				// Start accepting connections.
				mainSocket.BeginAccept(new AsyncCallback(OnClientConnect),null);
      
				Log.Add("Network Ready on port " + port.ToString());
				networkRunning = true;
			}
			catch (SocketException socketEx)
			{
				Log.Add("Error_SetupNet: " + socketEx.Message);
				networkRunning = false;
			} 
		}
		//=======================================================================
		public static void Close()
		{
			try
			{
				// Closing the listener makes the pending accept complete, and OnClientConnect then
				// returns at its networkRunning check.
				mainSocket.Close();
				networkRunning = false;
			}
			catch (Exception EX)
			{
				Log.Add("Error_Net.Close : " + EX.Message);
			}
		}
		#endregion

		#region Data Exchange
		//=======================================================================
		private static void OnClientConnect(IAsyncResult asyn)
		{
			int cIndex;

			// After Close the listener is disposed, so EndAccept is not attempted.
			if (!networkRunning)
				return;

			try
			{
				cIndex = -1;
				// The loop stops one short of the upper bound, so index 99 is never handed out and
				// at most 99 clients are served.
				for (int I = 0; I <= Client.GetUpperBound(0) - 1; I++)
				{
					if (!Client[I].flgInUse)
					{
						// EndAccept runs only once a free slot is found, and the break that
						// follows ensures it is called once.
						Client[I].workerSocket = mainSocket.EndAccept(asyn);
						Client[I].workerSocket.NoDelay = true;
						Client[I].workerSocket.ReceiveBufferSize = 1000;
						Client[I].workerSocket.SendBufferSize = 16000;
						// A send timeout of 0 lets Send block until the data is accepted.
						Client[I].workerSocket.SendTimeout = 0;
						Client[I].flgInUse = true;
						// New clients start in InitGetName, which makes the first packet's leading
						// int be read as a name length.
						Client[I].State = ClientStateEnum.InitGetName;
						cIndex = I;
						break;
					}
				}

				// Reached only when no slot is free; the listener is re-armed and the method
				// returns, skipping the re-arm at the end.
				if (cIndex == -1)
				{
					Log.Add("Server is full!");
					mainSocket.BeginAccept(new AsyncCallback(OnClientConnect), null);
					return;
				}

				Log.Add("Client connected " + cIndex + " on IP " + Client[cIndex].workerSocket.RemoteEndPoint.ToString());
				// Peeking leaves the 4 ID bytes in the socket, so the next stage can read them
				// again together with the packet body.
				Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0, 4, SocketFlags.Peek, pfnPacketIDCallBack, cIndex);
			}
			catch (SocketException se)
			{
				Log.Add("Error_OnClientConnect(socket): " + se.Message);
			}
			catch (Exception EX)
			{
				Log.Add("Error_OnClientConnect: " + EX.Message);
			}

			// Runs after both success and a caught error, so one failed accept does not stop the
			// server from accepting.
			if (networkRunning)
			{
				mainSocket.BeginAccept(new AsyncCallback(OnClientConnect), null);
			}
		}

		//FirstStage - Get Packet ID
		private static object OnPacketIDReceived_Lock = new object();
		//=======================================================================
		public static void OnPacketIDReceived(IAsyncResult asyn)
		{
			// Starts at 0 so the catch blocks have an index even if reading AsyncState throws.
			int				cIndex = 0;
			int			recvLen;
			AGKmessage	errRecord;
			
			try
			{
				// Serialises this stage across all clients; the data stages use a different lock.
				lock (OnPacketIDReceived_Lock)
				{
					cIndex = (int)asyn.AsyncState;
					if (Client[cIndex] == null || Client[cIndex].flgClosing) return;

					if (!(Client[cIndex].workerSocket.Connected)) 
					{
						Client[cIndex].workerSocket.Close();
						Client[cIndex].Clear();
						return;
					}
       
					// A result of 0 means the peer closed the connection.
					recvLen = Client[cIndex].workerSocket.EndReceive(asyn);
					if (recvLen==0) 
					{
						Log.Add(System.DateTime.Now + " Client " + cIndex.ToString() + " Disconnected in PacketIDRecv");
						if (Client[cIndex].State == ClientStateEnum.Game && Client[cIndex].PartyIndex > 0) 
							Client[cIndex].workerSocket.Shutdown(SocketShutdown.Both);
						Client[cIndex].Clear();
						return;
					}
       
					// Note that dataLen = 4 because we are expecting a packet ID (16 byte packets have 4 byte packet ID)
					Client[cIndex].PacketID = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,0);
					Client[cIndex].NeedLen = -1; //Start off with -1 as Unrecognised Packet ID
					if (Client[cIndex].State == ClientStateEnum.InitGetName) 
					{
						//If client just connected then read the length prefix plus the name
						Client[cIndex].NeedLen = Client[cIndex].PacketID + 4;
					} 
					else 
					if (Client[cIndex].PacketID == 6) 
					{
						// DISCONNECT
						Log.Add("Client " + cIndex + " disconnected  (6)");
						Client[cIndex].workerSocket.Shutdown(SocketShutdown.Both);
						Client[cIndex].workerSocket.Disconnect(true);
						Client[cIndex].workerSocket.Close();
						Client[cIndex].Clear();
						return;
					} 
					else if (Client[cIndex].PacketID == 5) 
					{
						//Start waiting for whole packet
						Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,16, SocketFlags.Peek, pfnPacketData5CallBack, cIndex);
						return;
					}
					else if ( Client[cIndex].PacketID == 7 || Client[cIndex].PacketID == 0)
					{
						//ignore latency pings from server or latency from client
						Client[cIndex].NeedLen = 4;
					} 
					else 
					{
						//Log random information for other packets
						Log.Add("Unknown Packet ID " + Client[cIndex].PacketID + " on client " + cIndex);
						Client[cIndex].workerSocket.Shutdown(SocketShutdown.Both);
						Client[cIndex].workerSocket.Disconnect(true);
						Client[cIndex].workerSocket.Close();
						Client[cIndex].Clear();
						return;
					}

					// Keeps NeedLen within the 1400-byte recvBuffer; an oversized name-length
					// prefix ends up here.
					if (Client[cIndex].NeedLen != -1 && (Client[cIndex].NeedLen < 0 || Client[cIndex].NeedLen > Client[cIndex].recvBuffer.Length))
					{
						Log.Add("Invalid packet length " + Client[cIndex].NeedLen + " on client " + cIndex);
						Client[cIndex].workerSocket.Close();
						Client[cIndex].Clear();
						errRecord = new AGKmessage();
						errRecord.Type1 = (int)PktMessageType1.ERROR;
						errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
						parentForm.processMessage(errRecord);
						return;
					}

					if (Client[cIndex].NeedLen == -1) 
					{
						Log.Add("Unknown Packet ID " + Client[cIndex].PacketID + " on client " + cIndex);
						Client[cIndex].workerSocket.Disconnect(true);
						Client[cIndex].workerSocket.Close();
						Client[cIndex].Clear();
					} 
					else 
					{
						// If not all NeedLen bytes are buffered yet, for example 9 needed but 6
						// available, this stage peeks NeedLen bytes again and re-runs; only when
						// all are present are they consumed.
						if (Client[cIndex].NeedLen > Client[cIndex].workerSocket.Available || recvLen < Client[cIndex].NeedLen) 
						{
							Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,Client[cIndex].NeedLen, SocketFlags.Peek, pfnPacketIDCallBack, cIndex);
						} 
						else 
						{
							Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,Client[cIndex].NeedLen, SocketFlags.None, pfnPacketDataCallBack, cIndex);
						}
					}
				}
			}
			catch (SocketException se)
			{
				// A reset connection frees the slot and reports an ERROR message; other socket
				// errors are only logged and no further receive is posted for that client.
				if (se.ErrorCode == (int)SocketError.ConnectionReset) 
				{
					Client[cIndex].Clear();
					errRecord = new AGKmessage();
					errRecord.Type1 = (int)PktMessageType1.ERROR;
					errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
					parentForm.processMessage(errRecord);
				}
				else 
				{
					Log.Add("Error_OnPacketIDReceived :  " + se.Message);
				}
			}
			catch (Exception)
			{
				Client[cIndex].Clear();
				errRecord = new AGKmessage();
				errRecord.Type1 = (int)PktMessageType1.ERROR;
				errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
				parentForm.processMessage(errRecord);
			}
		}
      
		//SecondStage - Get Packet Data
		//=======================================================================
		private static object OnPacketDataReceived_Lock = new object();
		public static void OnPacketDataReceived(IAsyncResult asyn)
		{
			lock (OnPacketDataReceived_Lock)
			{
				// The index is read before the try so both catch blocks can use it.
				int cIndex = (int)asyn.AsyncState;
				try
				{
					if (Client[cIndex] == null || Client[cIndex].flgClosing) return;
					// NeedLen bytes were checked to be available, so the whole packet is consumed
					// from the socket here.
					int dataLen = Client[cIndex].workerSocket.EndReceive(asyn);
					if (Client[cIndex].State == ClientStateEnum.InitGetName) 
					{
						// Send a welcome message and the client index
						System.BitConverter.GetBytes(1).CopyTo(Client[cIndex].sendBuffer,0);
						System.BitConverter.GetBytes(cIndex + 1).CopyTo(Client[cIndex].sendBuffer,4);
						Client[cIndex].workerSocket.Send(Client[cIndex].sendBuffer,8,SocketFlags.None);
           
						//Send the player ping too
						System.BitConverter.GetBytes(cIndex + 1).CopyTo(Client[cIndex].pingBuffer,20);

						//Request Version
						System.BitConverter.GetBytes(1).CopyTo(Client[cIndex].sendBuffer,0);
						System.BitConverter.GetBytes(1).CopyTo(Client[cIndex].sendBuffer,4);
						System.BitConverter.GetBytes(6).CopyTo(Client[cIndex].sendBuffer,8);
						System.Text.Encoding.UTF8.GetBytes("server").CopyTo(Client[cIndex].sendBuffer, 12);
						System.BitConverter.GetBytes(0).CopyTo(Client[cIndex].sendBuffer,18);
						lock ( Client[cIndex].SocketLock)
						{
							Client[cIndex].workerSocket.Send(Client[cIndex].sendBuffer,22,SocketFlags.None);
						}
						//Pass Game data
						Client[cIndex].State = ClientStateEnum.Version;
					} 
					else 
					{
						if (Client[cIndex].PacketID == 7) 
						{
							lock ( Client[cIndex].SocketLock)
							{
								// Sends the first 28 bytes of pingBuffer, the seven 4-byte values
								// set in the ClientClass constructor.
								Client[cIndex].workerSocket.Send(Client[cIndex].pingBuffer, 28,SocketFlags.None);
							}
							// Records the reply time plus half a second.
							Client[cIndex].LastPing = System.DateTime.Now.AddSeconds(0.5);
						}
					}
       
					//continue Listening for packets	
					if (Client[cIndex].workerSocket != null && Client[cIndex].workerSocket.Connected) 
					{
						Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer,0,4, SocketFlags.Peek,pfnPacketIDCallBack,cIndex);
					}
				}
				catch (SocketException se)
				{
					if (se.ErrorCode == (int)SocketError.ConnectionReset) 
					{
						Client[cIndex].Clear();
						AGKmessage errRecord = new AGKmessage();
						errRecord.Type1 = (int)PktMessageType1.ERROR;
						errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
						parentForm.processMessage(errRecord);
					} 
					else 
					{
						Log.Add("Error_OnDataReceived :  " + se.Message);
					}
				} 
				catch (Exception)
				{
					Client[cIndex].Clear();
					AGKmessage errRecord = new AGKmessage();
					errRecord.Type1 = (int)PktMessageType1.ERROR;
					errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
					parentForm.processMessage(errRecord);
				}
			}
		}
		//=======================================================================
		public static void OnPacketData5Received(IAsyncResult asyn)
		{
			// Shares the lock with OnPacketDataReceived, so the two data stages never run at the
			// same time for any clients.
			lock (OnPacketDataReceived_Lock)
			{
				int cIndex = (int)asyn.AsyncState;
				try
				{
					int dataLen;
					if (Client[cIndex] == null || Client[cIndex].flgClosing) return;
          
					dataLen = Client[cIndex].workerSocket.EndReceive(asyn);
                  
					Log.Add("client " + cIndex + " Full data recv DataLen=" + dataLen );
					// Zero bytes means the peer closed, so the slot is freed and the form is told.
					if (dataLen == 0)
					{
						Client[cIndex].Clear();
						AGKmessage errRecord = new AGKmessage();
						errRecord.Type1 = (int)PktMessageType1.ERROR;
						errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
						parentForm.processMessage(errRecord);
						return;
					}

					//if we need more data to make up the packet
					if (Client[cIndex].NeedLen == -1)
					{
						// Peeks again until all 16 header bytes are buffered.
						if (dataLen < 16)
						{
							Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,16, SocketFlags.Peek, pfnPacketData5CallBack, cIndex);
							return;
						}
						// The payload length is at offset 12, and it is capped so that header plus
						// payload fit the 1400-byte buffer, allowing at most 1384.
						int payloadLen = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,12);
						if (payloadLen < 0 || payloadLen > Client[cIndex].recvBuffer.Length - 16)
						{
							Log.Add("Invalid packet length " + payloadLen + " on client " + cIndex);
							Client[cIndex].workerSocket.Close();
							Client[cIndex].Clear();
							AGKmessage errRecord = new AGKmessage();
							errRecord.Type1 = (int)PktMessageType1.ERROR;
							errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
							parentForm.processMessage(errRecord);
							return;
						}
						// A payload of 24 bytes gives NeedLen 40, and the real receive then
						// consumes header and body from offset 0.
						Client[cIndex].NeedLen = 16 + payloadLen;
						Client[cIndex].RecvLen = 0;
						Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,Client[cIndex].NeedLen, SocketFlags.None, pfnPacketData5CallBack, cIndex);
						return;
					}						
					// Partial reads accumulate, so reads of 30 and then 10 bytes reach 40; the
					// shortfall is requested at offset RecvLen.
					Client[cIndex].RecvLen += dataLen;
					if (Client[cIndex].RecvLen < Client[cIndex].NeedLen)
					{
						Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, Client[cIndex].RecvLen,Client[cIndex].NeedLen - Client[cIndex].RecvLen, SocketFlags.None, pfnPacketData5CallBack, cIndex);
						return;
					}
					// The int at offset 16 is the same value RecvRequest reads as Type1.
					int PkID = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,16);
					Log.Add("Got PacketID " + PkID);

					//for packet dump
					string dumpStr = "";
					// Logs every byte of recvBuffer except the last, comma-separated, whatever
					// NeedLen was.
					for (int I = 0; I < Client[cIndex].recvBuffer.Length-1; I++)
					{
						dumpStr = dumpStr + Convert.ToString(Client[cIndex].recvBuffer[I]) + ",";
					}
					Log.Add(dumpStr);
					//for packet dump
                   
					RecvRequest(cIndex);
                   
					Log.Add("Packet type 4 received");

					// NeedLen is left as it is here, and OnPacketIDReceived resets it to -1 for
					// the next packet.
					if ( Client[cIndex].workerSocket != null && Client[cIndex].workerSocket.Connected) 
					{
						Client[cIndex].workerSocket.BeginReceive(Client[cIndex].recvBuffer, 0,4, SocketFlags.Peek, pfnPacketIDCallBack, cIndex);
					}
				}
				catch (SocketException se)
				{
					if (se.ErrorCode == (int)SocketError.ConnectionReset) 
					{
						Client[cIndex].Clear();
						AGKmessage errRecord = new AGKmessage();
						errRecord.Type1 = (int)PktMessageType1.ERROR;
						errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
						parentForm.processMessage(errRecord);
					} else 
					{
						Log.Add("Error_OnData5Received :  " + se.Message);
					}
				} 
				catch (Exception)
				{
					Client[cIndex].Clear();
					AGKmessage errRecord = new AGKmessage();
					errRecord.Type1 = (int)PktMessageType1.ERROR;
					errRecord.Msg = "Client " + cIndex.ToString() + " Disconnected";
					parentForm.processMessage(errRecord);
				}
			}
			
		}
		#endregion

		#region SendResult and RecvRequest
		//=======================================================================
		public static void SendResult(int cIndex, PktResultEnum Result, int Data1, int Data2, int Data3=0)
		{
			try
			{
				// -1 is accepted as a no-op index.
				if (cIndex == -1) return;
				Client[cIndex].pktResult.Result = Result;
				Client[cIndex].pktResult.Data1 = Data1;
				Client[cIndex].pktResult.Data2 = Data2;
				Client[cIndex].pktResult.Data3 = Data3;
				// Each setter writes into the client's single pktResult buffer, which is then sent
				// as 32 bytes through ClientClass.Send.
				Client[cIndex].Send(Client[cIndex].pktResult.dataBuffer, Client[cIndex].pktResult.PacketLen);
			}
			catch (Exception EX)
			{
				Log.Add("Error_SendResult :  " + EX.Message);
				AGKmessage errRecord = new AGKmessage();
				errRecord.Type1 = (int)PktMessageType1.ERROR;
				errRecord.Msg = EX.Message;
				parentForm.processMessage(errRecord);
			}
		}
		//=======================================================================
		public static void RecvRequest(int cIndex)
		{
			AGKmessage err;
			
			try
			{
				AGKmessage message = new AGKmessage();
				// The body starts after the 16-byte header with Type1 at 16, Type2 at 20, the
				// string byte length at 24 and UTF-8 text from 28.
				int offset = 16;
				message.Type1 = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,offset);
				offset+=4;
				message.Type2 = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,offset);
				offset+=4;
				int iStrLen = System.BitConverter.ToInt32(Client[cIndex].recvBuffer,offset);
				offset+=4;
				// Keeps the string inside recvBuffer; a bad length becomes an ERROR message
				// through the catch below.
				if (iStrLen < 0 || iStrLen > Client[cIndex].recvBuffer.Length - offset)
					throw new ArgumentOutOfRangeException("iStrLen");
				message.Msg = System.Text.Encoding.UTF8.GetString(Client[cIndex].recvBuffer,offset,iStrLen);
				// Called inside OnPacketDataReceived_Lock, so processMessage runs on a socket
				// callback thread while that lock is held.
				parentForm.processMessage(message);
			}
			catch (Exception EX)
			{
				err = new AGKmessage();
				err.Type1 = (int)PktMessageType1.ERROR;
				err.Msg = EX.Message;
				parentForm.processMessage(err);
			}
			
		}
		#endregion

	}//End AGKNet
}

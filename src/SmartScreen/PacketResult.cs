/*
 * Prebuilds a 32-byte result packet: header ints 5, 1 and 20 at offsets 0, 4 and 8, packet ID 10
 * at 12, then write-only properties that place Result at 16 and Data1 to Data3 at 20, 24 and 28.
 * AGKNet.SendResult fills these fields and sends the buffer as one packet.
 */
using System;

namespace SmartScreen
{
	public class PacketResult
	{
		public byte[]	dataBuffer;
		public int		PacketID = 10;
		public int		PacketLen = 32;
		
		//Constructor
		public PacketResult()
		{
			dataBuffer = new byte[PacketLen];
			System.BitConverter.GetBytes(5).CopyTo(dataBuffer,0);
			System.BitConverter.GetBytes(1).CopyTo(dataBuffer,4);
			System.BitConverter.GetBytes(PacketLen-12).CopyTo(dataBuffer,8);
			System.BitConverter.GetBytes(PacketID).CopyTo(dataBuffer,12);
		}
		//=======================================================================
		public PktResultEnum Result {
			set
			{
				System.BitConverter.GetBytes((int)value).CopyTo(dataBuffer,16);
			}
		}
		
		//=======================================================================
		public int Data1 {
			set
			{
				System.BitConverter.GetBytes(value).CopyTo(dataBuffer,20);
			}
		}
      
		//=======================================================================
		public int Data2 {
			set
			{
				System.BitConverter.GetBytes(value).CopyTo(dataBuffer,24);
			}
		}
   
		//=======================================================================
		public int Data3 {
			set
			{
				System.BitConverter.GetBytes(value).CopyTo(dataBuffer,28);
			}
		}
	}
}

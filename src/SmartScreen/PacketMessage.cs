/*
 * Prebuilds a fixed 300-byte outgoing message packet with a 12-byte header, and its write-only
 * properties encode type codes and text at fixed offsets.
 */
using System;

namespace SmartScreen
{
	public class PacketMessage
	{
		public byte[]	dataBuffer;
		public int		PacketLen = 300;

		//Constructor
		public PacketMessage()
		{
			dataBuffer = new byte[PacketLen];
			// Header ints 5, 1 and PacketLen-12 (288) at offsets 0, 4 and 8.
			System.BitConverter.GetBytes(5).CopyTo(dataBuffer,0);
			System.BitConverter.GetBytes(1).CopyTo(dataBuffer,4);
			System.BitConverter.GetBytes(PacketLen-12).CopyTo(dataBuffer,8);
		}
		//=======================================================================
		public PktMessageType1 NetMessageType1 {
			set
			{
				System.BitConverter.GetBytes((int)value).CopyTo(dataBuffer,12);
			}
		}
		//=======================================================================
		public PktMessageType2 NetMessageType2 {
			set
			{
				System.BitConverter.GetBytes((int)value).CopyTo(dataBuffer,16);
			}
		}
		//=======================================================================
		public string NetMessage {
			set
			{
				// Writes the character count at 20 and one byte per character from 24, so text
				// fits in 276 bytes; Convert.ToByte throws for characters above 255.
				System.BitConverter.GetBytes(value.Length).CopyTo(this.dataBuffer,20);           
				for (int I=0; I < value.Length; I++)
				{
					dataBuffer[24+I] = Convert.ToByte(value[I]);
				}
			}
		}
	}
}

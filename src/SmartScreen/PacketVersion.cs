/*
 * Holds the version as a major and a minor number, set to 0.1.
 */
namespace SmartScreen
{
	internal static class PacketVersion 
	{
		public static int MajorVersion = 0;
		public static int MinorVersion = 1;
	}
}

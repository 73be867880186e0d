/*
 * Holds a request code and three integer arguments.
 */
namespace SmartScreen
{
	public class PacketRequest
	{
		public int		Request;
		public int		Data1;
		public int		Data2;
		public int		Data3;
	}
}

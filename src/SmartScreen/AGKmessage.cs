/*
 * Carries two integer type codes and a text payload to processMessage.
 */
namespace SmartScreen
{
	public class AGKmessage
	{
		public int Type1;
		public int Type2;
		public string Msg;
	}
}

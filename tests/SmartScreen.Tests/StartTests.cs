using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmartScreen.Tests {
  public class StartTests {
    [Fact]
    public void StartListensAndThePlayerJoinsSlot0() {
      Assert.True( AGKNet.networkRunning );
      Assert.Equal( 4503, AGKNet.port );
      Assert.Equal( "AGK Network Started ", Editor.Find<StatusStrip>( "stsBar" ).Items[0].Text );
      Assert.True( Editor.PlayerJoined );
    }

    [Fact]
    public void JoinGetsTheWelcomeWithItsIdAndTheVersionRequest() {
      int slot = Array.FindIndex( AGKNet.Client, client => !client.flgInUse );
      using ( Player player = new Player() ) {
        // A player's id is its slot plus one.
        Assert.Equal( slot + 1, player.Id );
        // The version request is [1][1][6]"server" and then four zero bytes, 22 bytes in all.
        byte[] version = new byte[] { 1, 0, 0, 0, 1, 0, 0, 0, 6, 0, 0, 0 }.Concat( Encoding.UTF8.GetBytes( "server" ) ).Concat( new byte[4] ).ToArray();
        Assert.Equal( version, player.Version );
      }
    }

    [Fact]
    public void PingIsAnsweredWithThePingListAndPacket0IsNot() {
      using ( Player player = new Player() ) {
        // Packet type 0 gets no answer, while 7 is the ping, answered with 28 bytes of type 6
        // whose int at byte 20 is the player's id.
        player.Send( 0 );
        player.Send( 7 );
        byte[] ping = player.Read( 28 );
        Assert.Equal( 6, BitConverter.ToInt32( ping, 0 ) );
        Assert.Equal( player.Id, BitConverter.ToInt32( ping, 20 ) );
        // After the 300 ms wait nothing more may be waiting, which shows the 0 drew no answer of
        // its own.
        Thread.Sleep( 300 );
        Assert.Equal( 0, player.Socket.Available );
      }
    }

    [Fact]
    public void LeaveDisconnectsTheClient() {
      using ( Player player = new Player() ) {
        // Type 6 is the leave; the server closes the stream and frees the slot.
        player.Send( 6 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[player.Id - 1].flgInUse ) );
      }
    }
  }
}

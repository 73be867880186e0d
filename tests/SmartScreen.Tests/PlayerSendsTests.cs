/*
 * Sends raw packets to the editor's AGKNet server and checks what it makes of them. Checked
 * results include a GENERIC message reaching the form as seen through testVar, packets split
 * across writes being read whole, and bad sizes or unknown types dropping the client. The result
 * packet and the log are checked as well. Players made with new Player take the first free slot,
 * so their ids depend on the slots earlier tests left in use.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace SmartScreen.Tests {
  // What a player sends the editor, and what the editor makes of it.
  public class PlayerSendsTests {
    [Fact]
    public void GenericMessageReachesTheForm() {
      using ( Player player = new Player() ) {
        Editor.Form.testVar = 0;
        // The payload size 17 is the 12 bytes of Type1, Type2 and text length plus the five bytes
        // of "hello"; its arrival shows as testVar becoming 1.
        player.Send( 5, player.Id, 1, 12 + 5, 5, 5, 5, "hello" );
        Assert.True( Editor.WaitFor( () => Editor.Form.testVar == 1 ) );
      }
    }

    [Fact]
    public void PacketsThatArriveInPiecesAreReadWhole() {
      using ( Player player = new Player() ) {
        Editor.Form.testVar = 0;
        player.Send( 5, player.Id, 1, 12 + 5, 5, 5, 5, "hello" );
        Assert.True( Editor.WaitFor( () => Editor.Form.testVar == 1 ) );
        // a header cut short, a payload cut short and an empty payload: none may repeat that message or swallow the ping
        Editor.Form.testVar = 0;
        // The header's first two ints go alone, and then the rest comes 100 ms later with the text
        // cut after "he". Because this message's Type2 is 10, testVar must stay 0 when it is read.
        player.Send( 5, player.Id );
        Thread.Sleep( 100 );
        player.Send( 1, 12 + 5, 5, 10, 5, "he" );
        Thread.Sleep( 100 );
        player.Send( "llo" );
        // A payload size of 0 carries no Type fields at all, and the ping after it must still be
        // read as its own packet.
        player.Send( 5, player.Id, 1, 0 );
        player.Send( 7 );
        // The ping answer is 28 bytes starting with type 6.
        Assert.Equal( 6, BitConverter.ToInt32( player.Read( 28 ), 0 ) );
        Assert.Equal( 0, Editor.Form.testVar );
      }
    }

    [Fact]
    public void BadPacketsDisconnectTheClient() {
      // The slot is taken before connecting, because the unjoined player never sends its name and
      // so has no Id to find its slot by.
      int slot = Array.FindIndex( AGKNet.Client, client => !client.flgInUse );
      using ( Player player = new Player( false ) ) {
        // 5000 comes where the name length is expected; the server ends the stream and frees the
        // slot.
        player.Send( 5000 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[slot].flgInUse ) );
      }
      using ( Player player = new Player() ) {
        // A message whose payload size is 5000 is refused the same way.
        player.Send( 5, player.Id, 1, 5000 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[player.Id - 1].flgInUse ) );
      }
      using ( Player player = new Player() ) {
        // 99 is no packet type the server answers to.
        player.Send( 99 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[player.Id - 1].flgInUse ) );
      }
      // A player that simply closes its socket must free its slot as well.
      Player leaving = new Player();
      leaving.Dispose();
      Assert.True( Editor.WaitFor( () => !AGKNet.Client[leaving.Id - 1].flgInUse ) );
    }

    [Fact]
    public void SendResultSendsTheResultPacket() {
      using ( Player player = Player.InSlot0() ) {
        // This drains whatever the form has already sent, so the next 32 bytes are the result.
        player.ReadMessages();
        AGKNet.SendResult( 0, PktResultEnum.Login, 7, 8, 9 );
        byte[] result = player.Read( 32 );
        // The bytes are [5][1][20] followed by five ints, and 20 is their byte count, 5 times 4.
        int[] expected = { 5, 1, 20, 10, 20, 7, 8, 9 };
        for ( int i = 0; i < expected.Length; i++ ) {
          Assert.Equal( expected[i], BitConverter.ToInt32( result, i * 4 ) );
        }
      }
    }

    static string ReadLog() {
      // FileShare.ReadWrite lets the log be read while the editor still has it open for writing.
      return new StreamReader( new FileStream( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "log.txt" ), FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) ).ReadToEnd();
    }

    [Fact]
    public void LogHoldsEachLineAsItHappens() {
      using ( Player player = new Player() ) {
        string log = ReadLog();
        Assert.StartsWith( "Network Ready on port 4503", log );
        Assert.Contains( "Client connected " + (player.Id - 1) + " on IP " + player.Socket.LocalEndPoint, log );
      }
      // Log is internal to the editor: its Add, as the socket threads and the form call it at once
      Action<string> add = (Action<string>)Delegate.CreateDelegate( typeof( Action<string> ), typeof( AGKNet ).Assembly.GetType( "SmartScreen.Log" ).GetMethod( "Add" ) );
      // Four threads add 1000 lines each at the same moment, and exactly 4000 lines of that shape
      // must end up in the file.
      Parallel.For( 0, 4, thread => { for ( int i = 0; i < 1000; i++ ) { add( "thread " + thread + " line " + i ); } } );
      string[] lines = ReadLog().Split( '\n' );
      Assert.Equal( 4000, lines.Count( line => line.StartsWith( "thread " ) && line.Contains( " line " ) ) );
    }
  }
}

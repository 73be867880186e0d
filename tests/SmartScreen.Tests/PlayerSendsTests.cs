using System;
using System.IO;
using Xunit;

namespace SmartScreen.Tests {
  // What a player sends the editor, and what the editor makes of it.
  public class PlayerSendsTests {
    [Fact]
    public void GenericMessageReachesTheForm() {
      using ( Player player = new Player() ) {
        Editor.Form.testVar = 0;
        player.Send( 5, player.Id, 1, 12 + 5, 5, 5, 5, "hello" );
        Assert.True( Editor.WaitFor( () => Editor.Form.testVar == 1 ) );
      }
    }

    [Fact]
    public void BadPacketsDisconnectTheClient() {
      int slot = Array.FindIndex( AGKNet.Client, client => !client.flgInUse );
      using ( Player player = new Player( false ) ) {
        player.Send( 5000 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[slot].flgInUse ) );
      }
      using ( Player player = new Player() ) {
        player.Send( 5, player.Id, 1, 5000 );
        Assert.True( player.StreamEnds() );
        Assert.True( Editor.WaitFor( () => !AGKNet.Client[player.Id - 1].flgInUse ) );
      }
      using ( Player first = new Player() )
      using ( Player player = new Player() ) {
        player.Send( 99 );
        Assert.True( player.StreamEnds() );
      }
      Player leaving = new Player();
      leaving.Dispose();
      Assert.True( Editor.WaitFor( () => !AGKNet.Client[leaving.Id - 1].flgInUse ) );
    }

    [Fact]
    public void SendResultSendsTheResultPacket() {
      using ( Player first = new Player() )
      using ( Player second = new Player() ) {
        AGKNet.SendResult( second.Id - 1, PktResultEnum.Login, 7, 8, 9 );
        byte[] result = second.Read( 32 );
        int[] expected = { 5, 1, 20, 10, 20, 7, 8, 9 };
        for ( int i = 0; i < expected.Length; i++ ) {
          Assert.Equal( expected[i], BitConverter.ToInt32( result, i * 4 ) );
        }
      }
    }

    [Fact]
    public void LogHoldsEachLineAsItHappens() {
      using ( Player player = new Player() ) {
        string log = new StreamReader( new FileStream( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "log.txt" ), FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) ).ReadToEnd();
        Assert.StartsWith( "Network Ready on port 4503", log );
        Assert.Contains( "Client connected " + (player.Id - 1) + " on IP " + player.Socket.LocalEndPoint, log );
      }
    }
  }
}

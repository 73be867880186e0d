using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SmartScreen;
using Xunit;

[assembly: AssemblyFixture( typeof( SmartScreen.Tests.Editor ) )]
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace SmartScreen.Tests {
  // The editor as Program.Main starts it, on a thread of its own; one per run, since a second
  // frmSmartScreen closes the running server.
  public class Editor {
    public static frmSmartScreen Form;
    public static bool PlayerJoined;

    /// <summary>
    /// As the assembly fixture, this runs once per test run, before any test.
    /// </summary>
    public Editor() {
      // Runs the editor's own entry point on an STA thread, as WinForms needs. The thread is a
      // background one so the run can end.
      Thread main = new Thread( () => typeof( frmSmartScreen ).Assembly.EntryPoint.Invoke( null, null ) );
      main.IsBackground = true;
      main.SetApartmentState( ApartmentState.STA );
      main.Start();
      Assert.True( WaitFor( () => AGKNet.parentForm != null && AGKNet.parentForm.IsHandleCreated ) );
      Form = AGKNet.parentForm;
      // Invoke blocks until the form's message loop handles it.
      On( () => { } ); // returns once the form's own loop runs, after its Load
      // Whether the player launched by the form took slot 0 within ten seconds.
      PlayerJoined = WaitFor( () => AGKNet.Client[0].flgInUse );
    }

    // Waits for the condition, ten seconds unless told, closing the message boxes the editor opens meanwhile.
    public static bool WaitFor( Func<bool> condition, int milliseconds = 10000 ) {
      // Polls every 50 ms, so 10000 gives 200 checks and 1000 gives 20. Below 50 ms the condition
      // is never checked and the result is false.
      for ( int i = 0; i < milliseconds / 50; i++ ) {
        for ( int f = Application.OpenForms.Count - 1; f >= 0; f-- ) {
          Form box = Application.OpenForms[f];
          if ( !(box is frmSmartScreen) ) { box.Invoke( (Action)box.Close ); }
        }
        if ( condition() ) { return true; }
        Thread.Sleep( 50 );
      }
      return false;
    }

    public static void On( Action action ) {
      Form.Invoke( action );
    }

    public static T Find<T>( string name ) where T : Control {
      // Searches nested controls and throws when no control has the name.
      return (T)Form.Controls.Find( name, true )[0];
    }
  }

  // A TcpClient playing an AGK player.
  public class Player : IDisposable {
    public Socket Socket;
    public int Id;
    public byte[] Version;

    public Player( bool join = true ) {
      TcpClient client = new TcpClient();
      client.Connect( IPAddress.Loopback, AGKNet.port );
      Socket = client.Client;
      Socket.ReceiveTimeout = 10000;
      if ( !join ) { return; }
      // Join is [name length][name]. The reply is an 8-byte welcome [1][id], then a 22-byte
      // version request.
      Send( "tester".Length, "tester" );
      byte[] welcome = Read( 8 );
      Assert.Equal( 1, BitConverter.ToInt32( welcome, 0 ) );
      Id = BitConverter.ToInt32( welcome, 4 );
      Version = Read( 22 );
    }

    // The player in slot 0, whom the form talks to: the stand-in is ended to make room.
    public static Player InSlot0() {
      // Ending the launched player frees slot 0, so the next joiner gets id 1, whose slot is id -
      // 1.
      if ( !Editor.Form.pAGK.HasExited ) { Editor.Form.pAGK.Kill(); }
      Assert.True( Editor.WaitFor( () => !AGKNet.Client[0].flgInUse ) );
      Player player = new Player();
      Assert.Equal( 1, player.Id );
      return player;
    }

    // Each part is sent as a 4-byte int, or a string as its UTF-8 bytes, all in one write.
    public void Send( params object[] parts ) {
      MemoryStream packet = new MemoryStream();
      foreach ( object part in parts ) {
        // Parts that are not strings must be ints, or the cast throws.
        byte[] bytes = part is string ? Encoding.UTF8.GetBytes( (string)part ) : BitConverter.GetBytes( (int)part );
        packet.Write( bytes, 0, bytes.Length );
      }
      Socket.Send( packet.ToArray() );
    }

    public byte[] Read( int length ) {
      // Waits until all the bytes are buffered, so one Receive fills the whole buffer.
      Assert.True( Editor.WaitFor( () => Socket.Available >= length ) );
      byte[] buffer = new byte[length];
      Socket.Receive( buffer );
      return buffer;
    }

    // A message packet [5][1][288][Type1][Type2][text length][text], as "Type1 Type2 text".
    public string ReadMessage() {
      // Message packets are a fixed 300 bytes: a 12-byte header and a 288-byte payload with the
      // text at offset 24.
      byte[] packet = Read( 300 );
      return BitConverter.ToInt32( packet, 12 ) + " " + BitConverter.ToInt32( packet, 16 ) + " " + Encoding.UTF8.GetString( packet, 24, BitConverter.ToInt32( packet, 20 ) );
    }

    // The messages that come until none has come for a second: the form's layout can refit the panel again meanwhile.
    public List<string> ReadMessages() {
      List<string> messages = new List<string>();
      while ( Editor.WaitFor( () => Socket.Available >= 300, 1000 ) ) {
        messages.Add( ReadMessage() );
      }
      return messages;
    }

    public bool StreamEnds() {
      Editor.WaitFor( () => Socket.Poll( 0, SelectMode.SelectRead ) );
      try {
        // A graceful close reads 0 bytes; a reset also counts as the stream ending.
        return Socket.Receive( new byte[1] ) == 0;
      }
      catch ( SocketException e ) {
        return e.SocketErrorCode == SocketError.ConnectionReset;
      }
    }

    public void Dispose() {
      Socket.Close();
    }
  }
}

// Stand-in for the AGK player AGKPanel.exe, which is an engine and renderer not part of this
// repository. It draws nothing: it plays the client side of AGKNet's protocol on port 4503,
// prints each message the editor sends, and sends each line typed on its input as a
// GENERIC/GENERIC message.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AGKPanel {
  static class Program {
    static int Main() {
      TcpClient client = null;
      for ( int tries = 240; client == null; tries-- ) {
        try {
          client = new TcpClient( "localhost", 4503 );
        }
        catch ( SocketException ) {
          if ( tries == 0 ) { Console.WriteLine( "AGKPanel: no editor on port 4503" ); return 1; }
          Thread.Sleep( 500 );
        }
      }
      NetworkStream stream = client.GetStream();

      //join: the name, then the welcome with our id, then the version request
      byte[] name = Encoding.UTF8.GetBytes( "AGKPanel" );
      stream.Write( BitConverter.GetBytes( name.Length ), 0, 4 );
      stream.Write( name, 0, name.Length );
      byte[] welcome = Read( stream, 8 );
      if ( welcome == null || Read( stream, 22 ) == null ) { return 1; }
      int id = BitConverter.ToInt32( welcome, 4 );
      Console.WriteLine( "AGKPanel: joined as id " + id );

      Thread input = new Thread( () => SendInput( stream, id ) );
      input.IsBackground = true;
      input.Start();

      //each message: [5][from][payload size] then [Type1][Type2][text length][text]
      while ( true ) {
        byte[] header = Read( stream, 12 );
        byte[] payload = header == null ? null : Read( stream, BitConverter.ToInt32( header, 8 ) );
        if ( payload == null ) { Console.WriteLine( "AGKPanel: editor closed the connection" ); return 0; }
        string text = Encoding.UTF8.GetString( payload, 12, BitConverter.ToInt32( payload, 8 ) );
        Console.WriteLine( "AGKPanel: message " + BitConverter.ToInt32( payload, 0 ) + " " + BitConverter.ToInt32( payload, 4 ) + " " + text );
        if ( text == "END" ) { return 0; }
      }
    }

    //each line typed becomes [5][id][1][payload size] then [5][5][text length][text]
    static void SendInput( NetworkStream stream, int id ) {
      string line;
      while ( (line = Console.ReadLine()) != null ) {
        byte[] text = Encoding.UTF8.GetBytes( line );
        MemoryStream packet = new MemoryStream();
        foreach ( int value in new int[] { 5, id, 1, 12 + text.Length, 5, 5, text.Length } ) {
          packet.Write( BitConverter.GetBytes( value ), 0, 4 );
        }
        packet.Write( text, 0, text.Length );
        stream.Write( packet.ToArray(), 0, (int)packet.Length );
      }
    }

    static byte[] Read( NetworkStream stream, int length ) {
      byte[] buffer = new byte[length];
      for ( int got = 0, n; got < length; got += n ) {
        try { n = stream.Read( buffer, got, length - got ); }
        catch ( IOException ) { n = 0; }
        if ( n == 0 ) { return null; }
      }
      return buffer;
    }
  }
}

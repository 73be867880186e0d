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

      //join with our name; the editor answers with the welcome [1][our id], then the version request [1][1][6]"server"[0]
      byte[] name = Encoding.UTF8.GetBytes( "AGKPanel" );
      stream.Write( BitConverter.GetBytes( name.Length ), 0, 4 );
      stream.Write( name, 0, name.Length );
      int id = 0;
      try {
        while ( true ) {
          byte[] header = Read( stream, 8 );
          if ( BitConverter.ToInt32( header, 0 ) == 1 ) {
            if ( id != 0 ) { Read( stream, 14 ); continue; }
            id = BitConverter.ToInt32( header, 4 );
            Console.WriteLine( "AGKPanel: joined as id " + id );
            Thread input = new Thread( () => SendInput( stream, id ) );
            input.IsBackground = true;
            input.Start();
            continue;
          }
          //a message: [5][from][payload size] then [Type1][Type2][text length][text]
          byte[] payload = Read( stream, BitConverter.ToInt32( Read( stream, 4 ), 0 ) );
          string text = Encoding.UTF8.GetString( payload, 12, BitConverter.ToInt32( payload, 8 ) );
          Console.WriteLine( "AGKPanel: message " + BitConverter.ToInt32( payload, 0 ) + " " + BitConverter.ToInt32( payload, 4 ) + " " + text );
          if ( text == "END" ) { return 0; }
        }
      }
      catch ( IOException ) {
        Console.WriteLine( "AGKPanel: editor closed the connection" );
        return 0;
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
        n = stream.Read( buffer, got, length - got );
        if ( n == 0 ) { throw new EndOfStreamException(); }
      }
      return buffer;
    }
  }
}

/*
 * Two-level message codes: PktMessageType1 names the category of a message and PktMessageType2 the
 * action within it, both spaced by ten except GENERIC at 5.
 */
using System.IO.Compression;
using System.Windows.Forms;

namespace SmartScreen {
  /// <summary>
  /// processMessage casts an incoming message's Type1 to this enum before switching on it.
  /// </summary>
  public enum PktMessageType1 {
    GENERIC   = 5,
    SYSTEM    = 10,
    IMAGE     = 20,
    SPRITE    = 30,
    OBJECT    = 40,
    SOUND     = 50,
    MUSIC     = 60,
    TEXT      = 70,
    FILE      = 80,
    PHYSICS   = 90,
    PARTICLES = 100,
    INPUT     = 110,
    ERROR     = 120,
  }

  /// <summary>
  /// Read from a message's Type2 only after its Type1 category has been matched.
  /// </summary>
  public enum PktMessageType2 {
    GENERIC = 5,
    CREATE    = 10,
    DELETE    = 20,
    MOVE      = 30,
    ROTATE    = 40,
    SIZE      = 50,
    POSITION  = 60,
    ANGLE     = 70,
    PLAY      = 80,
    OPEN      = 90,
    CLOSE     = 100,

  }

}

/*
 * Numbers the stages a client connection passes through, rising from None at 0 to Game at 7.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace SmartScreen {
  public enum ClientStateEnum {
    None                = 0,
    InitGetName         = 1,
    Version             = 2,
    Login               = 3,
    PartyCreate         = 4,
    PlayerCreate        = 5,
    Enter               = 6,
    Game                = 7

  }
}

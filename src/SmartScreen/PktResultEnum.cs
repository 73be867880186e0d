/*
 * Result codes, spaced by ten, for Version and Login replies.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace SmartScreen {
  public enum PktResultEnum {
    Version             = 10,
    Login               = 20

  }
}

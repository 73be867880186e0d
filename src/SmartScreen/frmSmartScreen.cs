/*
 * Embeds the main window of a separate AGKPanel.exe process in a panel of this form and keeps it
 * scaled to a chosen virtual resolution. The constructor starts the process, reparents its window
 * into AGKpanel and starts networking through AGKNet. Screen controls call setScreenParameters,
 * which records preset or custom mode and marks the screen dirty. setScreen then works out an
 * aspect-correct size, centres the panel, resizes the hosted window and sends RESIZE to the first
 * client. Incoming messages reach processMessage, which switches on their two type codes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SmartScreen {
  public partial class frmSmartScreen : Form {

    /// <summary>
    /// SetParent makes the external window a child of AGKpanel, so its position and size follow the
    /// panel.
    /// </summary>
    [DllImport( "user32.dll", EntryPoint = "SetParent" )]
    private static extern IntPtr SetParent( IntPtr hWndChild,
              IntPtr hWndNewParent );
    /// <summary>
    /// Sizes the hosted window inside AGKpanel's client area, which setScreen changes.
    /// </summary>
    [DllImport( "user32.dll", EntryPoint = "MoveWindow" )]
    static extern bool MoveWindow( IntPtr handle,
              int x, int y, int w, int h, bool repaint );

    /// <summary>
    /// Brings the hosted window to the front after each resize.
    /// </summary>
    [DllImport( "USER32.DLL", EntryPoint = "SetForegroundWindow" )]
    public static extern bool SetForegroundWindow( IntPtr hWnd );


    /// <summary>
    /// preset reads the size from cmbScreenSize and cmbOrientation; custom reads numScreenX and
    /// numScreenY.
    /// </summary>
    private enum eScreenSetting {
      preset = 1,
      custom = 2
    };

    private enum eScreenOrientation {
      portrait = 1,
      landscape = 2

    };

    public frmSmartScreen() {
      InitializeComponent();

      // Process.Start returns null when no new process is started; the constructor then stops with
      // no embedded window and no comms.
      pAGK = System.Diagnostics.Process.Start( Application.StartupPath + "\\AGKPanel.exe" );
      if ( pAGK == null ) { return; }
      // Waits up to 10 seconds (10 * 1000 ms) for the process to become idle so its main window
      // exists; on timeout a message is shown and embedding still goes ahead.
      if ( !pAGK.WaitForInputIdle( 10 * 1000 ) ) {
        MessageBox.Show( "Failed to initialise GUI window" );
      }
      SetParent( pAGK.MainWindowHandle, AGKpanel.Handle );
      // Kept for MoveWindow and SetForegroundWindow in setScreen.
      agkHandle = pAGK.MainWindowHandle;


      //turn on the comms 
      for ( int i = 3; i > 0; i-- ) {
        // Up to three tries: a SetupNet exception falls through to the next pass, while success
        // registers the form with AGKNet and returns. If networking is already running it is
        // closed and the constructor returns.
        if ( !AGKNet.networkRunning ) {
          try {
            stsLabel.Text = "Starting Comms...";
            AGKNet.SetupNet();
            stsLabel.Text = "AGK Network Started ";
            AGKNet.setParentForm( this );
            return;
          }
          catch {
          }

        } else {
          //if already started then close it.
          AGKNet.Close();
          stsLabel.Text = "Create";
          return;

        }

      }
    }

    private void frmSmartScreen_Load( object sender, EventArgs e ) {
      // set form globals
      Log.parent = this;

      //default screen setting
      iScreenSetting = eScreenSetting.preset;
      // Each of these assignments fires a change handler that calls setScreenParameters.
      rdoScreenPreset.Checked = true;
      cmbScreenSize.SelectedIndex = 0;
      cmbOrientation.SelectedIndex = 1;
      setScreenParameters( true );
      // Clears the red marker set above; blnIscreenDirty stays true, so setScreen below still
      // applies the size.
      btnScreenSet.BackColor = Color.Transparent;

      // set up the treeview for the entities
      string[] s = Enum.GetNames( typeof( Entity.eEntityType ) );
      // One top-level node per eEntityType name.
      foreach ( string name in s ) {
        treeEntities.Nodes.Add( name );
      }

      //reload screen setting




      setScreenParameters( true );
      // The defaults select 1920x1080 (index 0) in Landscape (index 1).
      setScreen();
    }

    private void frmSmartScreen_ResizeEnd( object sender, EventArgs e ) {
      setScreenParameters( true );
      setScreen();
    }

    /// <summary>
    /// Always marks the screen dirty and turns Set red, so a control change only shows once
    /// setScreen runs. Only the inputs of the current mode are enabled.
    /// </summary>
    private void setScreenParameters( bool force ) {
      //get changes to Native resolution and screen layout
      if ( rdoScreenPreset.Checked ) {
        iScreenSetting = eScreenSetting.preset;
        btnScreenSet.BackColor = Color.Red;
        blnIscreenDirty = true;
        //hide ctrls
        numScreenX.Enabled = false;
        numScreenY.Enabled = false;
        //bk light
        cmbScreenSize.Enabled = true;
        cmbOrientation.Enabled = true;
      } else {
        iScreenSetting = eScreenSetting.custom;
        btnScreenSet.BackColor = Color.Red;
        blnIscreenDirty = true;
        //show ctrls
        numScreenX.Enabled = true;
        numScreenY.Enabled = true;
        //bk lite
        cmbScreenSize.Enabled = false;
        cmbOrientation.Enabled = false;
      }

    }
    private void setScreen() {
      //set the desired screenresolution 
      int x = 0;
      int y = 0;

      // Returns without work unless setScreenParameters has marked a change.
      if ( blnIscreenDirty ) {
        blnIscreenDirty = false;
        btnScreenSet.BackColor = Color.Transparent;
        switch ( iScreenSetting ) {
          case eScreenSetting.preset:
            // "1280x720" splits into width 1280 and height 720; Landscape (index 1) keeps that
            // order, Portrait swaps it to 720 by 1280.
            string[] dimensions = cmbScreenSize.SelectedItem.ToString().Split( 'x' );
            if ( cmbOrientation.SelectedIndex == 1 ) {
              x = int.Parse( dimensions[0] );
              y = int.Parse( dimensions[1] );
            } else {
              x =int.Parse(dimensions[1]);
              y =int.Parse(dimensions[0]);
            }
            break;

          case eScreenSetting.custom:
            // The NumericUpDown limits keep x within 320–1920 and y within 240–1080.
            x = (int)numScreenX.Value;
            y = (int)numScreenY.Value;
            break;

        }

        // If the target is wider than Panel2, width fills Panel2 less 30 and height scales from
        // Panel2's width. Otherwise height fills Panel2 less 40 and width scales from Panel2's
        // height. Example: 1920x1080 (1.78) in a 1168x600 panel (1.95) gives height 560 and width
        // 600 / 1080 * 1920 = 1066.
        float ratio = (float)x / (float)y;
        float screenRatio =((float) splitForm.Panel2.Width / (float) splitForm.Panel2.Height);
        if ( ratio > screenRatio ) {

          AGKpanel.Width = splitForm.Panel2.Width -30;
          AGKpanel.Height = (int) ((float) splitForm.Panel2.Width / (float) x * y);
        } else {
          AGKpanel.Height = splitForm.Panel2.Height -40;
          AGKpanel.Width = (int) ((float) splitForm.Panel2.Height / (float) y * x);
        }
        // Centres the panel in Panel2 using integer halves.
        AGKpanel.Left = splitForm.Panel2.Width / 2 - AGKpanel.Width / 2;
        AGKpanel.Top = splitForm.Panel2.Height / 2 - AGKpanel.Height / 2;

        // Child coordinates are relative to AGKpanel, so the hosted window is placed at 0,0 and
        // given the panel's size.
        MoveWindow( agkHandle,0, 0, AGKpanel.Width, AGKpanel.Height, false );
        SetForegroundWindow( agkHandle );

        //Now Tell AGK to change

        if ( AGKNet.Client[0] != null ) {
          // Tilde-separated body carrying the new width and height in pixels.
          AGKNet.Client[0].SendMessage("RESIZE~" +AGKpanel.Width + "~" + AGKpanel.Height);
          AGKNet.Client[0].SendMessage( "TESTResized" );
        }
      }
    }

    private void frmSmartScreen_FormClosing( object sender, FormClosingEventArgs e ) {
      try {
        // Any exception is ignored so closing carries on; the 100 ms pause gives the send time
        // before teardown.
        AGKNet.Client[0].SendMessage( "END" );
        System.Threading.Thread.Sleep( 100 );
      }
      catch {
      }

    }
    /// <summary>
    /// GENERIC/GENERIC shows the text and sets testVar to 1; ERROR shows the text; INPUT and all
    /// other codes are ignored.
    /// </summary>
    public void processMessage( AGKmessage msg ) {
      switch ( (PktMessageType1)msg.Type1 ) {

        case PktMessageType1.GENERIC:
          switch ( (PktMessageType2)msg.Type2 ) {
            case PktMessageType2.GENERIC:
              MessageBox.Show( msg.Msg );
              testVar = 1;
              break;

            default:
              break;
          }
        break;

      case PktMessageType1.INPUT:
          break;
      case PktMessageType1.ERROR:
        MessageBox.Show( msg.Msg );
        break;

      default:
        break;
      }


    }
    /// <summary>
    /// Input handlers only refresh the mode and dirty state. Set, Panel2 resize and ResizeEnd also
    /// call setScreen.
    /// </summary>
    private void rdoScreenPreset_CheckedChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void rdoScreenCustom_CheckedChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void btnScreenSet_Click( object sender, EventArgs e ) {
      setScreenParameters( true );
      setScreen();

    }

    private void cmbScreenSize_SelectedIndexChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void cmbOrientation_SelectedIndexChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void numScreenX_ValueChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void numScreenY_ValueChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void chkFullScreen_CheckedChanged( object sender, EventArgs e ) {
      setScreenParameters( true );
    }

    private void splitForm_Panel2_Resize( object sender, EventArgs e ) {
      setScreenParameters( true );
      setScreen();
    }

    private void AGKpanel_MouseEnter( object sender, EventArgs e ) {
      // Gives the embedded panel keyboard focus as the mouse enters it.
      AGKpanel.Focus();
    }

    private void btnNewSprite_Click( object sender, EventArgs e ) {
      // SPRITE/CREATE message with the tilde-separated body "100~100".
      AGKNet.Client[0].SendMessage( "100~100", PktMessageType1.SPRITE, PktMessageType2.CREATE );
    }
  }
}

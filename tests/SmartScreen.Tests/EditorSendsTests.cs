using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SmartScreen.Tests {
  // What the form sends the player in slot 0.
  public class EditorSendsTests {
    // The size in the last RESIZE, which TESTResized must follow.
    static int[] ReadResize( Player player ) {
      // The last message must be TESTResized and the one before it the RESIZE, whose '~'-split
      // fields give width and height: "5 5 RESIZE~480~800" yields {480, 800}.
      List<string> messages = player.ReadMessages();
      Assert.Equal( "5 5 TESTResized", messages.Last() );
      string[] resize = messages[messages.Count - 2].Split( '~' );
      Assert.Equal( "5 5 RESIZE", resize[0] );
      return new int[] { int.Parse( resize[1] ), int.Parse( resize[2] ) };
    }

    [Fact]
    public void SetSendsTheFittedSizeOfThePresetOrCustomDimensions() {
      Button set = Editor.Find<Button>( "btnScreenSet" );
      using ( Player player = Player.InSlot0() ) {
        Editor.On( () => {
          Editor.Find<RadioButton>( "rdoScreenPreset" ).Checked = true;
          Editor.Find<ComboBox>( "cmbScreenSize" ).SelectedIndex = 0;
          Editor.Find<ComboBox>( "cmbOrientation" ).SelectedIndex = 0;
        } );
        // Changing the preset choices turns Set red; clicking it sends the size and sets the
        // colour back to Transparent.
        Assert.Equal( Color.Red, set.BackColor );
        Editor.On( () => set.PerformClick() );
        int[] portrait = ReadResize( player );
        // Only the shape is asserted, not exact numbers: index 0 of cmbOrientation gives portrait
        // and index 1 gives landscape.
        Assert.True( portrait[0] < portrait[1] );
        Assert.Equal( Color.Transparent, set.BackColor );

        Editor.On( () => { Editor.Find<ComboBox>( "cmbOrientation" ).SelectedIndex = 1; set.PerformClick(); } );
        int[] landscape = ReadResize( player );
        Assert.True( landscape[0] > landscape[1] );

        Editor.On( () => {
          Editor.Find<RadioButton>( "rdoScreenCustom" ).Checked = true;
          Editor.Find<NumericUpDown>( "numScreenX" ).Value = 1920;
          Editor.Find<NumericUpDown>( "numScreenY" ).Value = 240;
        } );
        // Custom mode enables the two number boxes and disables both preset lists.
        Assert.True( Editor.Find<NumericUpDown>( "numScreenX" ).Enabled && Editor.Find<NumericUpDown>( "numScreenY" ).Enabled );
        Assert.False( Editor.Find<ComboBox>( "cmbScreenSize" ).Enabled || Editor.Find<ComboBox>( "cmbOrientation" ).Enabled );
        Assert.Equal( Color.Red, set.BackColor );
        Editor.On( () => set.PerformClick() );
        int[] custom = ReadResize( player );
        // 1920 by 240 is 8 to 1, so a width over six times the height shows the custom ratio was
        // kept with room for rounding.
        Assert.True( custom[0] > 6 * custom[1] );
      }
    }

    [Fact]
    public void ResizingTheRightPaneRefitsThePanelAndSendsItsSize() {
      SplitContainer split = Editor.Find<SplitContainer>( "splitForm" );
      Panel panel = Editor.Find<Panel>( "AGKpanel" );
      using ( Player player = Player.InSlot0() ) {
        // Moving the splitter by 100 resizes Panel2, and that alone must produce a RESIZE with the
        // panel's new size.
        Editor.On( () => split.SplitterDistance += 100 );
        int[] size = ReadResize( player );
        Assert.Equal( new int[] { panel.Width, panel.Height }, size );
        // The panel is centred across Panel2 with the same integer halving on both sides.
        Assert.Equal( split.Panel2.Width / 2 - panel.Width / 2, panel.Left );
      }
    }

    [Fact]
    public void SpriteSendsSpriteCreate() {
      using ( Player player = Player.InSlot0() ) {
        Editor.On( () => Editor.Find<Button>( "btnNewSprite" ).PerformClick() );
        // btnNewSprite sends Type1 30 and Type2 10 with the text "100~100".
        Assert.Contains( "30 10 100~100", player.ReadMessages() );
      }
    }

    [Fact]
    public void ClosingSendsEnd() {
      // keepOpen cancels the close, so the run's one editor stays up for later tests; the
      // assertion shows END still goes out although the close is cancelled.
      FormClosingEventHandler keepOpen = ( sender, e ) => e.Cancel = true;
      using ( Player player = Player.InSlot0() ) {
        Editor.Form.FormClosing += keepOpen;
        Editor.On( Editor.Form.Close );
        Editor.Form.FormClosing -= keepOpen;
        Assert.Contains( "5 5 END", player.ReadMessages() );
      }
    }

    [Fact]
    public void LoadListsTheEntityTypes() {
      TreeView tree = Editor.Find<TreeView>( "treeEntities" );
      // The top-level nodes must be exactly these eight, in this order.
      Assert.Equal( new string[] { "Marker", "Sprite", "Text", "Image", "Object", "Font", "Sound", "Music" }, tree.Nodes.Cast<TreeNode>().Select( node => node.Text ) );
    }
  }
}

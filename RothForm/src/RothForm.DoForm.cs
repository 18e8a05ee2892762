/*
 * Runs the Roth form as a modal dialog for a host window, and moves data between the host's
 * packets, the form's packets and the on-screen controls. DoForm first prepares the settings file,
 * state list, font size and credentials, then decides whether an update check replaces or cancels
 * the session. Only when that result is still None does it build menus, load the profile and data,
 * and show the dialog. After an OK it copies the edited packets, canvas and graphs back to the
 * caller. The Store methods load, save and reset records through TheStore, and PushAll and
 * PushDataPerson copy packet values into the controls, with credential data taking priority over
 * stored agent data.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;

using Library;

namespace RothForm
{
  // Library Reference: System.dll
  // Library Reference: System.Drawing.dll
  // Library Reference: System.Windows.Forms.dll

  // Library Reference: A/LibSupport/LibBaseForm.dll
  // Library Reference: A/LibSupport/LibInit.dll
  // Library Reference: A/LibSupport/LibSizer.dll
  // Library Reference: A/LibSupport/LibPacket.dll
  // Library Reference: A/LibSupport/LibValidate.dll

  // Library Reference: A/LibControl/LibCtrlDate.dll
  // Library Reference: A/LibControl/LibCtrlLedger.dll
  // Library Reference: A/LibControl/LibCtrlTree.dll
  // Library Reference: A/LibControl/LibCtrlEditOutlay.dll
  // Library Reference: A/LibControl/LibCtrlPreview.dll

  // Library Reference: P/LibProduct/LibProdProfile.dll
  // Library Reference: P/LibProduct/LibGraph.dll
  // Library Reference: P/LibProduct/LibCanvas.dll
  // Library Reference: P/LibProduct/LibPersonAge.dll
  // Library Reference: P/LibProduct/LibState.dll
  // Library Reference: P/LibProduct/LibFileStore.dll
  // Library Reference: P/LibProduct/LibProxy.dll
  // Library Reference: P/LibProduct/LibCredential.dll
  // Library Reference: P/LibProduct/LibPopupMeter.dll
  // Library Reference: P/LibProduct/LibResource.dll
  // Library Reference: P/LibProduct/LibTextForm.dll
  // Library Reference: P/LibProduct/LibPersonName.dll
  // Library Reference: P/LibProduct/LibAssembly.dll
  // Library Reference: P/LibProduct/LibWorkPath.dll
  // Library Reference: P/LibProduct/LibFontSize.dll
  // Library Reference: P/LibProduct/LibAppUpdate.dll
  // Library Reference: P/LibProduct/LibStartUp.dll
  // Library Reference: P/LibProduct/LibPresent.dll
  // Library Reference: P/LibProduct/LibBaseGraph.dll
  // Library Reference: P/LibProduct/LibFinancial.dll
  // Library Reference: P/LibProduct/LibBaseCalc.dll
  // Library Reference: P/LibProduct/LibBasePrint.dll
  // Library Reference: P/LibProduct/LibFormEditNotes.dll
  // Library Reference: P/LibProduct/LibFormGraphView.dll
  // Library Reference: P/LibProduct/LibProdCalc.dll

  /// <summary>
  /// Summary description for RothForm.
  /// </summary>
  public partial class RothForm : BaseForm
  {
    public override DialogResult DoForm( Form the_parent,
                                         BaseFormMode the_mode,
                                         Packet data_describe,
                                         Packet data_person,
                                         Packet data_in,
                                         Packet data_out,
                                         Packet data_optprint,
                                         Canvas my_canvas,
                                         ArrayList my_graphs,
                                         InitFile init_parent,
                                         ProxySetup proxy_setup,
                                         StateList the_states)
    {
      // None means that no earlier step has decided the outcome yet. Every later stage checks for
      // it, so setting Cancel or Abort skips the rest of the setup and the dialog itself.
      DialogResult result = DialogResult.None;

      // Detect Splash Form
      if( the_parent.Tag is string && string.Compare( (string) the_parent.Tag, "Splash", true ) == 0 )
      {
        // The parent's Tag is compared to "Splash" ignoring case. A matching parent is hidden so
        // that it does not stay visible behind the dialogs opened below.
        the_parent.Visible = false;
      }

      Mode = the_mode;

      // Init File Key Identify
      Init.Parent = init_parent;
      // The settings file lives in the common work folder for this gate and build. The same folder
      // is used again below for the pool settings.
      IPath = WorkPath.FolderBuild( WorkPathType.Common,
                                    ServiceGate,
                                    UpdateBuild );

      IName = "RothForm.Init";

      // Init File Load
      System.IO.Directory.CreateDirectory( IPath );
      // CreateDirectory runs first so that loading, and the save at the end of DoForm, have a
      // folder to use. CreateDirectory does nothing when the folder already exists.
      Init.FileLoad( IPath + IName );

      int i, c;

      // Load File Resources
      ResLoad r_load = new ResLoad();

      // ProxyServer Setup
      if( proxy_setup == null )
      {
        // When the caller passes no proxy settings, a fresh default ProxySetup is used, so later
        // update prompts always get a non-null p_setup.
        p_setup = new ProxySetup();
      }
      else
      {
        p_setup = proxy_setup;
      }

      // StateList Setup
      if( the_states == null )
      {
        // A caller-supplied list is used as it is. A new list is overridden from the
        // StateList.Init resource, and any failure in that load is swallowed, so the built-in list
        // is kept.
        s_list = new StateList();
        try
        {
          InitFile states_init = new InitFile();
          states_init.FileText( r_load.LoadString( RPath + RName + "|StateList.Init" ) );
          s_list.Override( states_init );
        }
        catch
        {
        }
        // The default state is set only on a newly built list, so a list supplied by the caller
        // keeps its own default.
        s_list.Default = DefaultState;
      }
      else
      {
        s_list = the_states;
      }

      // Set Font Size
      font_size = FontSize.StartUp( this.MinimumSize );
      // In Updater mode the host supplies the font size and no font menu is built. In the other
      // modes a saved FontSize from the settings file, passed through Validate, replaces the
      // startup size, and then the font menu is built.
      if( Mode == BaseFormMode.Updater )
      {
        if( DoAction != null )
        {
          object obj = DoAction( "GetFontSize" );
          if( obj is int )
          {
            // The host's value is used only if it arrives boxed as an int. Any other object leaves
            // the startup size in place.
            font_size = (int) obj;
          }
        }
      }
      else
      {
        if( Init.Exists( "FontSize" ) )
        {
          font_size = FontSize.Validate( Init.GetInt32( "FontSize" ) );
        }
        FontSizeMenu();
      }

      // Fill Activate Help
      LabelActivate.Visible = false;
      // The activation label stays hidden and empty unless a credential check succeeds with a
      // non-empty record.
      LabelActivate.Text = String.Empty;

      // Release Setup
      BetaRelease.Reset();
      if( File.Exists( RPath + "BetaRelease.NETRes" ) )
      {
        try
        {
          // Beta release data is optional. It is read only when the resource file exists, and a
          // read or parse error leaves BetaRelease in its reset state.
          BetaRelease.MarkupIn( r_load.LoadString( RPath + "BetaRelease.NETRes|BetaRelease.xml" ), "Packet" );
        }
        catch
        {
        }
      }

      // Form Update/Credentials Setup
      switch( Mode )
      {
        case BaseFormMode.BizPlugin:
        case BaseFormMode.PlugIn:
          // Check Credentials
          switch( DoCredential( the_parent ) )
          {
            case DialogResult.OK:
              // After a successful credential check, each agent field that the credential record
              // supplies is disabled. PushDataPerson fills the same fields from the record, so the
              // user cannot override them.
              if( CRecord.data.Count > 0 )
              {
                LabelActivate.Visible = true;
                LabelActivate.Text = CHelp;
              }
              if( CRecord.HasData( "NameFirst" ) == true )
              {
                TextAgentNameFirst.Enabled = false;
              }
              if( CRecord.HasData( "NameMiddle" ) == true )
              {
                TextAgentNameMiddle.Enabled = false;
              }
              if( CRecord.HasData( "NameLast" ) == true )
              {
                TextAgentNameLast.Enabled = false;
              }
              if( CRecord.HasData( "Agency" ) == true )
              {
                TextAgentAgency.Enabled = false;
              }
              if( CRecord.HasData( "Address" ) == true )
              {
                TextAgentAddress.Enabled = false;
              }
              if( CRecord.HasData( "City" ) == true )
              {
                TextAgentCity.Enabled = false;
              }
              if( CRecord.HasData( "StateCode" ) == true )
              {
                DropAgentState.Enabled = false;
              }
              if( CRecord.HasData( "Zip" ) == true )
              {
                TextAgentZip.Enabled = false;
              }
              if( CRecord.HasData( "Phone" ) == true )
              {
                TextAgentPhone.Enabled = false;
              }
              if( CRecord.HasData( "EMail" ) == true )
              {
                TextAgentEMail.Enabled = false;
              }
              if( CRecord.HasData( "License" ) == true )
              {
                TextAgentLicense.Enabled = false;
              }
              break;

            case DialogResult.Cancel:
              // A cancelled credential check ends DoForm without showing the dialog. Only the
              // settings save and the cleanup at the end still run.
              result = DialogResult.Cancel;
              break;
          }

          // Check for Background Updates
          if( result == DialogResult.None )
          {
            UpdateLast = AppUpdate.LastGet( ServiceGate, UpdateBuild );
            // When StartUp.Run returns true, UpdateLast is reset to 0 and the tutorial is flagged
            // to run automatically.
            if( StartUp.Run( the_parent, RPath, Info, Init ) == true )
            {
              UpdateLast = 0;
              Init.TokenSet( "AutoTutorial", true );
            }
            if( IsBetaUpgrade == true )
            {
              // A beta upgrade forces UpdateLast to -1 before UpdateTest decides what to do.
              UpdateLast = -1;
            }

            switch( AppUpdate.UpdateTest( UpdateDelay, UpdateLast, out UpdateNext ) )
            {
              case UpdateAction.Never:
                // When updates are never offered, the File menu's update item and its separator
                // are removed.
                MainFile.MenuItems.Remove( MainFileUpdate );
                MainFile.MenuItems.Remove( MainFileLine4 );
                break;

              case UpdateAction.Ask:
                // UpdateLast is stored as 0 before asking. If the user agrees and the update
                // succeeds, the current tick count is stored instead.
                UpdateLast = 0;
                AppUpdate.LastSet( ServiceGate, UpdateBuild, UpdateLast );
                if( AppUpdate.UpdateAsk( the_parent, GetFontFactor( GetFontSize() ), p_setup, true ) == DialogResult.Yes )
                {
                  if( DoInternetUpdate( the_parent ) == true )
                  {
                    UpdateLast = DateTime.Now.Ticks;
                    AppUpdate.LastSet( ServiceGate, UpdateBuild, UpdateLast );
                  }

                  // Accepting the offer gives Abort whether or not the update succeeded. Declining
                  // gives Cancel. Either way the form is not shown.
                  result = DialogResult.Abort;
                }
                else
                {
                  result = DialogResult.Cancel;
                }
                break;
            }
          }
          break;

        case BaseFormMode.Updater:
          // -1 is the starting value for Updater mode. It stays in place when the host has no
          // callback or returns something other than a long.
          UpdateLast = -1;

          // Check Credentials
          if( DoAction != null )
          {
            object obj1 = DoAction( "GetUpdateLast" );
            if( obj1 is long )
            {
              long act_last = (long) obj1;
              // The host value is mapped by adding 1. For example, -1 becomes case 0, which keeps
              // UpdateLast at -1 and skips the credential check, and 0 becomes case 1, which runs
              // the credential and update checks. Any value outside -1..0 takes the else branch.
              if( act_last <= 0 && act_last >= -1 )
              {
                switch( act_last + 1 )
                {
                  case 0:
                    UpdateLast = -1;
                    break;

                  case 1:
                    // Unlike the plug-in path, only a Cancel result matters here. A successful
                    // check locks no fields.
                    DialogResult cred_result = DoCredential( the_parent );
                    if( cred_result == DialogResult.Cancel )
                    {
                      result = DialogResult.Cancel;
                    }

                    // Check for Background Updates
                    if( result == DialogResult.None )
                    {
                      UpdateLast = AppUpdate.LastGet( ServiceGate, UpdateBuild );
                      if( IsBetaUpgrade == true )
                      {
                        UpdateLast = -1;
                      }

                      if( AppUpdate.UpdateTest( UpdateDelay, UpdateLast, out UpdateNext ) == UpdateAction.Ask )
                      {
                        UpdateLast = 0;
                        AppUpdate.LastSet( ServiceGate, UpdateBuild, UpdateLast );
                        if( AppUpdate.UpdateAsk( the_parent, GetFontFactor( GetFontSize() ), p_setup, true ) == DialogResult.Yes )
                        {
                          if( DoInternetUpdate( the_parent ) == true )
                          {
                            UpdateLast = DateTime.Now.Ticks;
                            AppUpdate.LastSet( ServiceGate, UpdateBuild, UpdateLast );
                            // After a successful update the host is told to exit. The result is
                            // still Abort, so the dialog is not shown.
                            DoAction( "Exit" );
                          }

                          result = DialogResult.Abort;
                        }
                        else
                        {
                          result = DialogResult.Cancel;
                        }
                      }
                    }
                    break;
                }
              }
              else
              {
                // The host's own timestamp drives UpdateTest. If the user accepts, the host
                // performs the update through the "InternetUpdate" command, and this form returns
                // Abort.
                UpdateLast = act_last;
                if( IsBetaUpgrade == true )
                {
                  UpdateLast = -1;
                }
                if( AppUpdate.UpdateTest( UpdateDelay, UpdateLast, out UpdateNext ) == UpdateAction.Ask )
                {
                  if( AppUpdate.UpdateAsk( the_parent, GetFontFactor( GetFontSize() ), p_setup, true ) == DialogResult.Yes )
                  {
                    DoAction( "InternetUpdate" );
                    result = DialogResult.Abort;
                  }
                  else
                  {
                    result = DialogResult.Cancel;
                  }
                }
              }
            }
          }
          break;
      }

      // Check Expiration
      if( result == DialogResult.None )
      {
        try
        {
          // AutoExpire is set when the credential end date falls before one month from today. For
          // example, an end date 20 days ahead is earlier than today plus one month, so the flag
          // is set. A missing or unparsable date throws and is ignored.
          DateTime date_off = Convert.ToDateTime( CRecord.date_off );
          if( date_off < ( DateTime.Today.AddMonths( 1 ) ) )
          {
            AutoExpire = true;
          }
        }
        catch
        {
        }

        // Resolve Dependencies
        string parent_name = String.Empty;
        if( DoAction != null )
        {
          object obj = DoAction( "WhoIsParent" );
          if( obj is string )
          {
            parent_name = (string) obj;
          }
        }

        // Setup StateList
        TheState.Default = s_list.Default;
        // The same state list fills all three state drop-downs, so a state code can be looked up
        // in any of them with TheState.GetStateItem.
        s_list.DropFill( DropAgentState );
        s_list.DropFill( DropBrokerState );
        s_list.DropFill( DropClientState );

        // Set Client DOB Values
        DateClientDOB.MinDate = new DateTime( 1900, 1, 1 );
        // Date of birth is limited to the range from 1 Jan 1900 to today, and it starts at today
        // until PushDataPerson sets a stored value.
        DateClientDOB.MaxDate = DateTime.Today;
        DateClientDOB.Value = DateTime.Today;

        // Do Graph Setup
        PresentSetup();

        // Format Menu Controls
        switch( Mode )
        {
          case BaseFormMode.BizPlugin:
          case BaseFormMode.PlugIn:
            // BizPlugin also loses every File item for new, open, save, backup and restore. Both
            // plug-in modes drop the description page and the push panel, and the tab control then
            // fills the client area less a 4-pixel margin on each side.
            if( Mode == BaseFormMode.BizPlugin )
            {
              MainFile.MenuItems.Remove( MainFileNew );
              MainFile.MenuItems.Remove( MainFileLine0 );
              MainFile.MenuItems.Remove( MainFileOpen );
              MainFile.MenuItems.Remove( MainFileLine1 );
              MainFile.MenuItems.Remove( MainFileSave );
              MainFile.MenuItems.Remove( MainFileSaveDefault );
              MainFile.MenuItems.Remove( MainFileLine2 );
              MainFile.MenuItems.Remove( MainFileBackup );
              MainFile.MenuItems.Remove( MainFileRestore );
              MainFile.MenuItems.Remove( MainFileLine3 );
            }
            TabMain.TabPages.Remove( PageDescription );
            this.Controls.Remove( PanelPush );
            Rectangle main_rect = this.ClientRectangle;
            main_rect.Inflate( -4, -4 );
            TabMain.Bounds = main_rect;
            break;

          case BaseFormMode.Updater:
            // Updater mode runs as a bare dialog with no window buttons, no File or View menu, and
            // no agent or client pages. The description page is also removed when the host answers
            // NoDescription with true.
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;
            MenuMain.MenuItems.Remove( MainFile );
            MenuMain.MenuItems.Remove( MainView );
            TabMain.TabPages.Remove( PageAgent );
            TabMain.TabPages.Remove( PageClient );
            if( DoAction != null )
            {
              object no_description = DoAction( "NoDescription" );
              if( ( no_description is bool ) && ( (bool) no_description == true ) )
              {
                TabMain.TabPages.Remove( PageDescription );
              }
            }
            break;
        }

        // Fixed Up Graph Page
        TabMain.TabPages.Remove( PageGraph );

        // Format Help Menu
        OnlineHelp = Path.Combine( "Help", "Help_Roth.html" );
        OnlineTutor = Path.Combine( "Help", "Tutor_Roth.NETPresent" );
        // The tutorial menu item and its separator are removed when the tutorial file is not found
        // under RPath.
        if( File.Exists( RPath + OnlineTutor ) == false )
        {
          MainHelp.MenuItems.Remove( MainHelpTutorial );
          MainHelp.MenuItems.Remove( MainHelpLine1 );
        }

        // Setup TheStore
        TheStore.TheGate = ServiceGate;
        TheStore.TheBuild = UpdateBuild;
        TheStore.FileDir = "Storage";
        // The column spec pairs a display title with a packet path. It shows each stored record by
        // the reversed client name from the Person packet.
        TheStore.Columns.Add( "Name,Person/ClientNameReverse" );

        // Prepare Profile
        ProgressMeter splash_box = new ProgressMeter( the_parent, GetFontFactor( GetFontSize() ) );
        // The progress meter is shown only while the profile loads. pool_list is built afterwards
        // from the loaded profile, or from an empty profile when the file is missing.
        splash_box.Open();
        Profile.Reset();
        if( File.Exists( RPath + PName ) == true )
        {
          LoadProfile( Profile, RPath + PName, splash_box );
        }
        splash_box.Close();
        pool_list.Build( Profile );

        #region Pool Setup
        SPath = WorkPath.FolderBuild( WorkPathType.Common,
                                      ServiceGate,
                                      UpdateBuild );
        SName = "PoolSetup.Init";
        // PoolSetupIn reads the pool settings before the dialog opens. PoolSetupOut writes them
        // back after the dialog closes.
        PoolSetupIn( init_parent );
        #endregion

        // Initialize Data
        DataDescribe.Reset();
        // Each internal packet is reset before importing the caller's packet, so no values from an
        // earlier session remain.
        DataDescribe.Import( data_describe );
        DataPerson.Reset();
        DataPerson.Import( data_person );
        DataIn.Reset();
        DataIn.Import( data_in );
        DataOptPrint.Reset();
        DataOptPrint.Import( data_optprint );

        switch( Mode )
        {
          case BaseFormMode.BizPlugin:
          case BaseFormMode.PlugIn:
            // The plug-in modes prepare the record store and then start from a new record built by
            // StoreNew. Updater mode instead shows the caller's data directly on the description
            // page.
            TheStore.MakeDef();
            if( Mode == BaseFormMode.PlugIn )
            {
              // Load Plug-In
              TheStore.Make();
            }
            StoreNew();
            break;

          case BaseFormMode.Updater:
            TabMain.SelectedTab = PageDescription;
            PushAll();
            break;
        }
        SetCaption();

        // Do FormAccount Dialog
        result = this.ShowDialog( the_parent );
        // Abort here comes from inside the dialog and triggers the internet update. The tick count
        // is stored only if the update reports success.
        if( result == DialogResult.Abort )
        {
          if( DoInternetUpdate( the_parent ) == true )
          {
            UpdateLast = DateTime.Now.Ticks;
            AppUpdate.LastSet( ServiceGate, UpdateBuild, UpdateLast );
          }
        }
        else if( result == DialogResult.OK )
        {
          // Scan Out Form
          data_describe.Reset();
          // The caller's packets are updated only on OK. Each one is reset first so that keys
          // removed in the form do not survive.
          data_describe.Import( DataDescribe );
          data_person.Reset();
          data_person.Import( DataPerson );
          data_in.Reset();
          data_in.Import( DataIn );
          data_out.Reset();
          data_out.Import( DataOut);
          data_optprint.Reset();
          data_optprint.Import( DataOptPrint );

          // Scan Out the Graph Canvas Background
          my_canvas.Reset( String.Empty );
          my_canvas.Import( TheCanvas );

          // Scan Out Graphs
          my_graphs.Clear();
          string graph_list = DataOut.GetString( "GraphList" );
          string[] graph_order = new string[ 0 ];
          if( graph_list.Length > 0 )
          {
            // GraphList is a comma-separated list of names. For example, "A,B" yields two graphs
            // invoked in that order, while an empty string yields none and leaves my_graphs empty.
            graph_order = graph_list.Split( new char[] { ',' } );
          }
          for( i = 0, c = graph_order.Length; i < c; i++ )
          {
            Graph new_graph = new Graph();
            GraphInvoke( graph_order[ i ], new_graph );
            my_graphs.Add( new_graph );
          }
        }

        #region Pool Setup
        // The settings file is saved on every path through DoForm, including a cancelled
        // credential check or update prompt.
        PoolSetupOut( init_parent );
        #endregion
      }

      // Init File Save
      Init.FileSave( IPath + IName );

      // Preset for STA Grid Control
      NoGraphMake();

      // Output Command to Dispense Memory
      NoOutput();

      // Return Form Result to Parent
      return result;
    }

    /// <summary>
    /// Passes a command through to the host's DoAction callback and returns its answer. Returns
    /// null when no callback is set.
    /// </summary>
    public object SubCredFormAction( string Command )
    {
      object result = null;
      if( DoAction != null )
      {
        result = DoAction( Command );
      }
      return result;
    }

    /// <summary>
    /// Opens the help file in an external browser process. A non-empty anchor is appended after '#'
    /// to jump to a section, and nothing happens when the help file is absent.
    /// </summary>
    private void ShowHelpFile( string anchor )
    {
      if( File.Exists( RPath + OnlineHelp ) == true )
      {
        string help_show = RPath + OnlineHelp;
        if( anchor.Length > 0 )
        {
          help_show += "#" + anchor;
        }
        Process.Start( "IExplore.exe", help_show );
      }
    }

    /// <summary>
    /// Plays the tutorial presentation in its own form, whose settings are chained to this form's
    /// Init. Does nothing when the tutorial file is missing.
    /// </summary>
    private void ShowTutorial()
    {
      if( File.Exists( RPath + OnlineTutor ) == true )
      {
        FormShow show_form = new FormShow();
        show_form.RPath = RPath;
        show_form.Init.Parent = Init;
        show_form.TheShow.FileIn( RPath + OnlineTutor );
        show_form.DoShow();
      }
    }

    /// <summary>
    /// Returns true when it is fine to discard the current record: it is clean, or the user chose
    /// No, or the user chose Yes and both validation and saving succeeded. Returns false on Cancel,
    /// failed validation or a failed save.
    /// </summary>
    private bool StoreResolve()
    {
      bool result = true;
      if( QuoteDirty == true )
      {
        DialogResult ask_answer = MessageBox.Show( "Save changes?",
                                                   "Confirm",
                                                   MessageBoxButtons.YesNoCancel,
                                                   MessageBoxIcon.Question );

        if( ask_answer == DialogResult.Cancel )
        {
          result = false;
        }
        else
        {
          if( ask_answer == DialogResult.Yes )
          {
            if( DoValue() == true )
            {
              result = StoreSave();
            }
            else
            {
              result = false;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Clears every data packet, including DataOut and DataOptGraph, before a loaded record is
    /// imported over them.
    /// </summary>
    private void StoreReset()
    {
      DataDescribe.Reset();
      DataPerson.Reset();
      DataIn.Reset();
      DataOut.Reset();
      DataOptPrint.Reset();
      DataOptGraph.Reset();
      return;
    }

    private void StoreNew()
    {
      // Uses the stored default record if one exists. Otherwise it builds Person, In and OptPrint
      // packets with the cover, disclosure, report and ledger print pages switched on.
      ArrayList new_data = TheStore.LoadDef();
      if( new_data.Count == 0 )
      {
        #region Setup Defaults
        Packet new_person = new Packet();
        new_person.Tag = "Person";

        Packet new_in = new Packet();
        new_in.Tag = "In";

        Packet new_optprint = new Packet();
        new_optprint.Tag = "OptPrint";
        new_optprint[ "PageCover" ] = 1;
        new_optprint[ "PageDisclosure" ] = 1;
        new_optprint[ "PageReport" ] = 1;
        new_optprint[ "PageLedger" ] = 1;

        new_data.Add( new_person );
        new_data.Add( new_in );
        new_data.Add( new_optprint );
        #endregion
      }
      StoreArrayIn( new_data );
    }

    private void StoreLoad()
    {
      // An empty name means the user picked no record, and the current data is left as it is.
      string load_name = TheStore.Select( this,
                                          Init,
                                          GetFontFactor( GetFontSize() ) );
      if( load_name.Length > 0 )
      {
        StoreReset();

        ArrayList load_data = TheStore.Load( load_name );
        StoreArrayIn( load_data );
      }
    }

    private bool StoreSave()
    {
      bool result = true;
      // The reversed client name, after FileStore.Filter and trimming, becomes the storage name. A
      // name that is empty after filtering blocks the save and moves focus to the client's first
      // name.
      string client = FileStore.Filter( DataPerson.GetString( "ClientNameReverse" ) ).Trim();

      // Check for Empty Client Name
      if( client.Length == 0 )
      {
        TabMain.SelectedTab = PageClient;
        TextClientNameFirst.Focus();
        MessageBox.Show( "Enter the client name",
                         "Error",
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Warning );
        result = false;
      }
      else
      {
        // Save Value Data
        TheStore.Save( StoreArrayOut(), client );
        // The dirty flag is cleared only after a save, so StoreResolve will not ask again about
        // the same changes.
        QuoteDirty = false;
      }

      return result;
    }
		
    /// <summary>
    /// Stores Person, In and OptPrint as the template that StoreNew loads. DataOut is not part of
    /// the template. In PlugIn mode the client name keys are removed from a copy of Person, so a
    /// new record does not start with the current client's name.
    /// </summary>
    private void StoreSaveDefault()
    {
      Packet person = new Packet();
      person.Tag = "Person";
      person.Import( DataPerson );
      if( Mode == BaseFormMode.PlugIn )
      {
        person.DropValue( "ClientNameFirst" );
        person.DropValue( "ClientNameMiddle" );
        person.DropValue( "ClientNameLast" );
        person.DropValue( "ClientName" );
        person.DropValue( "ClientNameReverse" );
      }
      ArrayList new_data = new ArrayList();
      new_data.Add( person );
      new_data.Add( DataIn );
      new_data.Add( DataOptPrint );
      TheStore.SaveDef( new_data );
      return;
    }

    /// <summary>
    /// Packets are matched by tag, ignoring case and surrounding spaces. Entries that are not
    /// packets, have no tag, or carry an unknown tag are skipped.
    /// </summary>
    private void StoreArrayIn( ArrayList data )
    {
      int c = data.Count;
      for( int i = 0; i < c; i++ )
      {
        if( data[ i ] is Packet )
        {
          Packet item = (Packet) data[ i ];
          if( item.Tag != null )
          {
            switch( item.Tag.ToString().Trim().ToUpper() )
            {
              case "PERSON":
                DataPerson.Import( item, false );
                break;
              case "IN":
                DataIn.Import( item, false );
                break;
              case "OPTPRINT":
                DataOptPrint.Import( item, false );
                break;
            }
          }
        }
      }

      // Resolve Client vs. Agent First Page
      if( TextAgentNameFirst.Enabled == true
        && TextAgentNameMiddle.Enabled == true
        && TextAgentNameLast.Enabled == true
        && DataPerson.GetString( "AgentNameFirst" ).Trim().Length == 0
        && DataPerson.GetString( "AgentNameMiddle" ).Trim().Length == 0
        && DataPerson.GetString( "AgentNameLast" ).Trim().Length == 0 )
      {
        // The agent page opens first only when all three agent name boxes are editable and all
        // three stored agent names are blank. Otherwise the client page opens first.
        TabMain.SelectedTab = PageAgent;
      }
      else
      {
        TabMain.SelectedTab = PageClient;
      }
      PushAll();
      return;
    }

    /// <summary>
    /// The order here is what TheStore.Save receives. Unlike the default template, it includes
    /// DataOut.
    /// </summary>
    private ArrayList StoreArrayOut()
    {
      ArrayList result = new ArrayList();
      result.Add( DataPerson );
      result.Add( DataIn );
      result.Add( DataOut );
      result.Add( DataOptPrint );
      return result;
    }

    /// <summary>
    /// The order matters: TheAge and TheState are updated before PushDataPerson, which reads
    /// TheAge.DOB and TheAge.AgeLast. Age comes from the stored birth date when one exists, and
    /// otherwise from the stored age.
    /// </summary>
    private void PushAll()
    {
      PushDataDescribe();
      if( DataPerson.TestValue( "ClientDOB" ) )
      {
        TheAge.Changed( DataPerson.GetDateTime( "ClientDOB" ) );
      }
      else
      {
        TheAge.Changed( DataPerson.GetInt32( "ClientAge" ) );
      }
      TheState.Changed( TheState.GetStateItem( DropClientState, DataPerson.GetString( "ClientStateCode" ) ) );
      PushDataPerson();
      EventNewAge();
      PushDataIn();
      PushDataOptPrint();
      // The flag is cleared after all controls are filled, so a freshly loaded or new record does
      // not count as changed.
      QuoteDirty = false;
      return;
    }

    private void PushDataDescribe()
    {
      switch( Mode )
      {
        case BaseFormMode.Updater:
          TextDescription.Text = DataDescribe.GetString( "Description" );
          break;
      }
      return;
    }

    /// <summary>
    /// Only Updater mode has a description box. In that mode the packet is rebuilt from the trimmed
    /// text, and other modes leave DataDescribe untouched.
    /// </summary>
    private void PullDataDescribe( bool mute )
    {
      switch( Mode )
      {
        case BaseFormMode.Updater:
          DataDescribe.Reset();
          DataDescribe[ "Description" ] = TextDescription.Text.Trim();
          break;
      }
      return;
    }

    private void PushDataPerson()
    {
      switch( Mode )
      {
        case BaseFormMode.BizPlugin:
        case BaseFormMode.PlugIn:
          // For each agent field, a value from the credential record replaces the one stored in
          // DataPerson. These are the fields that DoForm disabled.
          if( CRecord.HasData( "NameFirst" ) == true )
          {
            TextAgentNameFirst.Text = CRecord.GetData( "NameFirst" );
          }
          else
          {
            TextAgentNameFirst.Text = DataPerson.GetString( "AgentNameFirst" );
          }
          if( CRecord.HasData( "NameMiddle" ) == true )
          {
            TextAgentNameMiddle.Text = CRecord.GetData( "NameMiddle" );
          }
          else
          {
            TextAgentNameMiddle.Text = DataPerson.GetString( "AgentNameMiddle" );
          }
          if( CRecord.HasData( "NameLast" ) == true )
          {
            TextAgentNameLast.Text = CRecord.GetData( "NameLast" );
          }
          else
          {
            TextAgentNameLast.Text = DataPerson.GetString( "AgentNameLast" );
          }
          if( CRecord.HasData( "Agency" ) == true )
          {
            TextAgentAgency.Text = CRecord.GetData( "Agency" );
          }
          else
          {
            TextAgentAgency.Text = DataPerson.GetString( "AgentAgency" );
          }
          if( CRecord.HasData( "Address" ) == true )
          {
            TextAgentAddress.Text = CRecord.GetData( "Address" );
          }
          else
          {
            TextAgentAddress.Text = DataPerson.GetString( "AgentAddress" );
          }
          if( CRecord.HasData( "City" ) == true )
          {
            TextAgentCity.Text = CRecord.GetData( "City" );
          }
          else
          {
            TextAgentCity.Text = DataPerson.GetString( "AgentCity" );
          }
          if( CRecord.HasData( "StateCode" ) == true )
          {
            DropAgentState.SelectedItem = TheState.GetStateItem( DropAgentState, CRecord.GetData( "StateCode" ) );
          }
          else
          {
            DropAgentState.SelectedItem = TheState.GetStateItem( DropAgentState, DataPerson.GetString( "AgentStateCode" ) );
          }
          if( CRecord.HasData( "Zip" ) == true )
          {
            TextAgentZip.Text = CRecord.GetData( "Zip" );
          }
          else
          {
            TextAgentZip.Text = DataPerson.GetString( "AgentZip" );
          }
          if( CRecord.HasData( "Phone" ) == true )
          {
            TextAgentPhone.Text = CRecord.GetData( "Phone" );
          }
          else
          {
            TextAgentPhone.Text = DataPerson.GetString( "AgentPhone" );
          }
          if( CRecord.HasData( "EMail" ) == true )
          {
            TextAgentEMail.Text = CRecord.GetData( "EMail" );
          }
          else
          {
            TextAgentEMail.Text = DataPerson.GetString( "AgentEMail" );
          }
          if( CRecord.HasData( "License" ) == true )
          {
            TextAgentLicense.Text = CRecord.GetData( "License" );
          }
          else
          {
            TextAgentLicense.Text = DataPerson.GetString( "AgentLicense" );
          }
          CheckTaxAdvisor.Checked = DataPerson.GetBoolean( "AgentTaxAdvisor" );
          ResolveBroker();
          // Broker fields are filled only when ResolveBroker leaves the broker group enabled.
          if( GroupBroker.Enabled == true )
          {
            TextBrokerName.Text = DataPerson.GetString( "BrokerName" );
            TextBrokerAddress.Text = DataPerson.GetString( "BrokerAddress" );
            TextBrokerCity.Text = DataPerson.GetString( "BrokerCity" );
            DropBrokerState.SelectedItem = TheState.GetStateItem( DropBrokerState, DataPerson.GetString( "BrokerStateCode" ) );
            TextBrokerZip.Text = DataPerson.GetString( "BrokerZip" );
            TextBrokerPhone.Text = DataPerson.GetString( "BrokerPhone" );
          }
          TextClientNameFirst.Text = DataPerson.GetString( "ClientNameFirst" );
          TextClientNameMiddle.Text = DataPerson.GetString( "ClientNameMiddle" );
          TextClientNameLast.Text = DataPerson.GetString( "ClientNameLast" );
          TextClientAddress.Text = DataPerson.GetString( "ClientAddress" );
          TextClientCity.Text = DataPerson.GetString( "ClientCity" );
          DropClientState.SelectedItem = TheState.GetStateItem( DropClientState, DataPerson.GetString( "ClientStateCode" ) );
          TextClientZip.Text = DataPerson.GetString( "ClientZip" );
          TextClientPhone.Text = DataPerson.GetString( "ClientPhone" );
          TextClientEMail.Text = DataPerson.GetString( "ClientEMail" );
          // A stored birth date sets the picker and checks the DOB box. Without one, only the age
          // is shown. ResolveClientDOB then updates the controls that depend on that checkbox
          // state.
          if( DataPerson.TestValue( "ClientDOB" ) == true )
          {
            DateClientDOB.Value = TheAge.DOB;
            TextClientAge.Text = TextForm.SetInteger( TheAge.AgeLast );
            CheckClientDOB.Checked = true;
          }
          else
          {
            TextClientAge.Text = TextForm.SetInteger( TheAge.AgeLast );
            CheckClientDOB.Checked = false;
          }
          ResolveClientDOB( CheckClientDOB.Checked );
          TextClientDeath.Text = TextForm.SetInteger( DataPerson.GetInt32( "ClientLifeExpAge" ) );
          client_quiz = DataPerson.GetPacket( "ClientLifeExpQuiz" );
          // ClientSex 0 selects male, and any other value selects female. The Updater labels below
          // use the same rule.
          if( DataPerson.GetInt32( "ClientSex" ) == 0 )
          {
            RadioClientSexMale.Checked = true;
          }
          else
          {
            RadioClientSexFemale.Checked = true;
          }
          UTF8Encoding utf = new UTF8Encoding();
          // The Notes file content is decoded as UTF-8 text into client_notes.
          client_notes = utf.GetString( DataPerson.GetFile( "Notes" ) );
          break;

        case BaseFormMode.Updater:
          // Updater mode shows the client details as read-only labels instead of editable boxes.
          LabelBaseNameValue.Text = DataPerson.GetString( "ClientName" );
          LabelBaseAgeValue.Text = TextForm.SetInteger( TheAge.AgeLast );
          if( DataPerson.GetInt32( "ClientSex" ) == 0 )
          {
            LabelBaseSexValue.Text = "Male";
          }
          else
          {
            LabelBaseSexValue.Text = "Female";
          }
          LabelBaseStateValue.Text = TheState.StateCode;
          break;
      }
      return;
    }

  }
}

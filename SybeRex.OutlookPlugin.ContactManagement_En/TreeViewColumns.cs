/*
 * Shows Outlook distribution lists as a checkable, owner-drawn tree with extra columns for member
 * counts and contact-frequency bars, next to two search grids whose rows can be added to the
 * current group by clicking or dragging. The constructor builds the tree from the data service,
 * prepares images and brushes, and subscribes to the parent form's two events; those handlers and
 * the toolbar picture boxes change tree nodes and the OLDistribution objects in their Tags
 * together. Frequency figures are read from whichever of the service's three period dictionaries
 * curFrequencyDic holds, and a delegate started with BeginInvoke updates them by marshalling onto
 * the tree's thread. CurrentSelNode, CurrentGroupNode and the move fields carry selection state
 * between the click, drag and button handlers. CMSPluginDisposed removes the two subscriptions the
 * constructor makes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.PluginFramework;
using System.Drawing;
using SybeRex.OutlookPlugin.ContactManagement_En.Properties;
using SybeRex.OutlookPlugIn.Visual;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    public partial class TreeViewColumns : UserControl, IOwnerControlsBehavior
    {
        #region Var
        /// <summary>
        /// Image list given to the tree in FormatDistListRLForDRV; its keys "group", "contact" and
        /// "selected" are what InitTreeViewImg and SelectedImageKey look up.
        /// </summary>
        public ImageList imglist = new ImageList();
        /// <summary>
        /// Reloaded from the data service on each contact search; holds the list the contact grid
        /// was last filled from.
        /// </summary>
        List<OLContact> allContactItems;
        /// <summary>
        /// Reloaded from the data service on each group search; holds the list the group grid was
        /// last filled from.
        /// </summary>
        List<OLDistribution> allGroupItems;
        /// <summary>
        /// The lists used for the last tree rebuild; each one's 1-based OrderIndex gives the
        /// position of its top-level node.
        /// </summary>
        List<OLDistribution> allDistListItems;
        /// <summary>
        /// Entry IDs already collected by GetAllCheckedNode. It is cleared at the start of each
        /// ReturnAllCheckedTreeNode, so a contact checked under two groups yields one recipient,
        /// not two.
        /// </summary>
        private List<string> tmpSendMailList = new List<string>();
        /// <summary>
        /// Tag of the node last selected by click or AfterSelect, an OLDistribution or an
        /// OLContact.
        /// </summary>
        private object CurrentSel;
        //Parent form
        private ContactDistForm parentForm;

        //current selected node in tree view
        private TreeNode CurrentSelNode;
        //need to move node
        private TreeNode CurrentMoveNode;
        //need to move node's parent
        private TreeNode CurrentModeNodeParent;
        //current selected group node in tree view
        TreeNode CurrentGroupNode;

        //Color and style format of Frequency
        private static LinearGradientBrush leftBarBrush;
        /// <summary>
        /// Gradient for the bars of groups whose IDs are in _103060GroupIds. Like the other brushes
        /// it is static, so it is shared by every instance and replaced whenever one is
        /// constructed.
        /// </summary>
        private static LinearGradientBrush brush103060;
        //frequency
        private static LinearGradientBrush brushFreq;
        /// <summary>
        /// Gradient for the bars of groups that are not in _103060GroupIds.
        /// </summary>
        private static LinearGradientBrush brushComGroup;
        /// <summary>
        /// Recreated and disposed on each OnPaint; also swapped for a second colour within the same
        /// paint before the caption is drawn.
        /// </summary>
        private static SolidBrush captionBrush;
        /// <summary>
        /// Divider pen, recreated and disposed on each OnPaint.
        /// </summary>
        private static Pen pen;

        //dragdrop from Datagridview
        private DataGridViewRow dragData;
        /// <summary>
        /// A box of the system drag size centred on the mouse-down point; a drag starts only once
        /// the pointer leaves it with the left button held. Rectangle.Empty means no drag is
        /// pending.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        //10%30%60%GroupID(GroupStyle)
        private static List<string> _103060GroupIds = new List<string>();

        //Thread of AsyncAddContactFrequency
        private static CalcFreqcyDelegate freqcyd;
        /// <summary>
        /// Callback given to every freqcyd.BeginInvoke; it ends the call and repaints the tree.
        /// </summary>
        private static AsyncCallback asyncb;
        #endregion

        #region UCContractGroup
        /// <summary>
        /// Frequency per contact entry ID for the chosen period, taken from the service's Timeslot
        /// dictionary that matches curPeriod. Contacts missing from it read as 0 through
        /// TryGetValue.
        /// </summary>
        private static Dictionary<string, int> curFrequencyDic = new Dictionary<string, int>();
        /// <summary>
        /// 0, 1 and 2 pick Timeslot1, Timeslot2 and Timeslot3 in ResetCurFreqcyDictionary. It
        /// starts at 1, in step with FrequncyDataFormat, which first picks Timeslot2Contactfreq.
        /// </summary>
        private static int curPeriod = 1;
        /// <summary>
        /// Construtor
        /// </summary>
        public TreeViewColumns(ContactDistForm parentForm)
        {
            // Must come first: every later step reads or writes the designer's controls.
            this.InitializeComponent();
            // Stored before anything else uses it; the handlers below use it for status-bar text
            // and to forward changes to the other view.
            this.parentForm = parentForm;
            //Set language of control
            CMSPlugin.localizationService.RefreshUControlLanguage(this);
            // Sets the five tooltips, the tree's column headers, the tab texts and both grids'
            // headers from the localized string table.
            VisualFormattor();
            // The tree is built before FrequncyDataFormat, which walks its contact nodes to
            // collect the entry IDs whose frequencies it computes.
            RefreshDistlistRLForDRV();
            // Both delegates exist before any add path can call freqcyd.BeginInvoke. Being static,
            // a second instance replaces them for every instance.
            freqcyd = new CalcFreqcyDelegate(AsyncAddContactFrequency);
            asyncb = new AsyncCallback(AsyncCallbackMethod);
            // Builds the bar brushes and, on first use, the frequency data for the contacts now in
            // the tree.
            FrequncyDataFormat();
            // Runs after the nodes exist, since InitTreeViewImg only tags nodes already present,
            // and makes the first top-level node current.
            FormatDistListRLForDRV();

            // These handlers keep the tree in step with changes made in the other view or in
            // Outlook; CMSPluginDisposed detaches them.
            parentForm.UserCheckViewEvent += userCheckView_UserCheckViewEvent;
            parentForm.UserCheckViewOLDataEvent += parentForm_UserCheckViewOLDataEvent;
        }

        /// <summary>
        /// One ToolTip component serves all five picture boxes.
        /// </summary>
        private void VisualFormattor()
        {
            this.toolTipWSend.SetToolTip(this.pictureBoxWSend, CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_WSendTooltip"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxNew, CMSPlugin.localizationService.OtherVisualLang["UserCheckView_DistAddTooltip"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxEdit, CMSPlugin.localizationService.OtherVisualLang["UserCheckView_DistEditTooltip"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxDelt, CMSPlugin.localizationService.OtherVisualLang["UserCheckView_DistDeleteTooltip"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxRemove, CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_RemoveLinkTooltip"]);

            //Header of Group treeview's datagridview
            this.DGVColumnName.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TreeHeader1"];
            // The second header text goes to the rate column and the third to the count column,
            // which sits between the name and rate columns.
            this.DGVColumnRate.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TreeHeader2"];
            this.DGVColumnCount.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TreeHeader3"];

            //krb tab control
            this.tabPageExContact.Text = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TabText1"];
            this.tabPageExGroup.Text = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TabText2"];
            // Header texts for the contact search grid; its third column is the image the user
            // clicks to add a contact.
            this.ColumnName.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_ConDataHeader1"];
            this.ColumnEmail.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_ConDataHeader2"];
            this.ColumnAdd.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_ConDataHeader3"];

            // Header texts for the group search grid, whose third column is likewise the add
            // image.
            this.ColumnGName.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_DistDataHeader1"];
            this.ColumnGRate.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_DistDataHeader2"];
            this.CheckBoxColumnAdd.HeaderText = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_DistDataHeader3"];
        }

        /// <summary>
        /// Registers the four images, tags each node with an icon, then makes the first top-level
        /// node the selected node and the current group. With an empty tree nothing is selected and
        /// CurrentGroupNode stays null, so the add-from-grid methods skip adding until the user
        /// picks a group.
        /// </summary>
        private void FormatDistListRLForDRV()
        {
            imglist.Images.Add("group", Resources.icon_group);
            imglist.Images.Add("contact", Resources.icon_contact);
            imglist.Images.Add("selected", Resources.tag_blue_edit);
            imglist.Images.Add("move", Resources.bar_move);
            treeViewGroupdata.ImageList = imglist;
            this.treeViewGroupdata.SelectedImageKey = "selected";
            InitTreeViewImg(this.treeViewGroupdata.Nodes);

            if (this.treeViewGroupdata.Nodes.Count != 0)
            {
                // The fields and the label are set directly here as well as through the selection.
                this.treeViewGroupdata.SelectedNode = this.treeViewGroupdata.Nodes[0];
                this.CurrentSelNode = this.treeViewGroupdata.Nodes[0];
                this.CurrentSel = this.treeViewGroupdata.Nodes[0].Tag;
                CurrentGroupNode = this.treeViewGroupdata.Nodes[0];
                this.labelTextCurGroup.Text = CurrentGroupNode.Text;
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the service's list, each top-level list with its full
        /// subtree.
        /// </summary>
        private void RefreshDistlistRLForDRV()
        {
            // A rebuild replaces every node, so expansion state is lost and callers expand the
            // groups they need afterwards. Node references held in fields still point at the
            // detached old nodes, whose Name, Text and Tag stay readable. The selection is dropped
            // first: Mono, unlike .NET, raises AfterSelect for each selected node that Clear removes.
            this.treeViewGroupdata.SelectedNode = null;
            this.treeViewGroupdata.Nodes.Clear();
            allDistListItems = CMSPlugin.olDataService.DistlistRLEntitiesList;
            TreeNode tmpDisNode;
            // Places nodes in OrderIndex order: pass i looks for the list with OrderIndex i+1 and
            // inserts it at index i. For OrderIndex values 2, 1, 3, pass 0 inserts the second list
            // at 0, pass 1 the first at 1 and pass 2 the third at 2. A list whose OrderIndex lies
            // outside 1 to Count never gets a node.
            for (int i = 0; i < allDistListItems.Count; i++)
            {
                foreach (OLDistribution dist in allDistListItems)
                {
                    if (dist.OrderIndex - 1 == i)
                    {
                        tmpDisNode = new TreeNode();
                        tmpDisNode.Name = dist.DistName;
                        tmpDisNode.Text = dist.DistName;
                        tmpDisNode.Tag = dist;
                        // Name is set to the display name so that Nodes[name] can find the node
                        // later; with two lists of the same name that lookup returns the first.
                        this.treeViewGroupdata.Nodes.Insert(dist.OrderIndex - 1, tmpDisNode);
                        // The subtree is filled after the node is inserted; InitialSubNodForDRV
                        // only needs the node itself.
                        InitialSubNodForDRV(tmpDisNode, dist);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every sub-list first, each filled recursively, then one leaf node per contact
        /// member, so within a group the sub-group nodes come before its contacts. A list nested in
        /// several parents gets a separate subtree under each.
        /// </summary>
        private void InitialSubNodForDRV(TreeNode xn, OLDistribution dist)
        {
            if (dist.SubDistributions.Count != 0)
            {
                TreeNode subNode;
                foreach (OLDistribution dis in dist.SubDistributions)
                {
                    subNode = new TreeNode();
                    subNode.Name = dis.DistName;
                    subNode.Text = dis.DistName;
                    subNode.Tag = dis;
                    xn.Nodes.Add(subNode);
                    InitialSubNodForDRV(subNode, dis);
                }
            }

            if (dist.ContactMembers.Count != 0)
            {
                TreeNode subNode;
                foreach (OLContact ocon in dist.ContactMembers)
                {
                    subNode = new TreeNode();
                    subNode.Name = ocon.CName;
                    subNode.Text = ocon.CName;
                    subNode.Tag = ocon;
                    xn.Nodes.Add(subNode);
                }
            }
        }

        /// <summary>
        /// Any node tagged OLDistribution gets the "group" image and is descended; every other node
        /// is a contact and gets "contact". The selected node shows "selected" through
        /// SelectedImageKey.
        /// </summary>
        private void InitTreeViewImg(TreeNodeCollection tnc)
        {
            foreach (TreeNode tn in tnc)
            {
                if (tn.Tag is OLDistribution)
                {
                    tn.ImageKey = "group";
                    InitTreeViewImg(tn.Nodes);
                }
                else
                {
                    tn.ImageKey = "contact";
                }
            }
        }
        #endregion

        #region FrequencyMgr
        /// <summary>
        /// Creates the bar brushes and, if no period has frequency data yet, computes it for the
        /// tree's contacts.
        /// </summary>
        private void FrequncyDataFormat()
        {
            // Horizontal gradient over 306 px for contact bars; a LinearGradientBrush tiles its
            // gradient beyond its rectangle, so longer bars repeat it.
            brushFreq = new LinearGradientBrush(new Rectangle(0, 0, 306, 14), Color.FromArgb(198, 222, 255), Color.FromArgb(97, 166, 242), 0f);
            // Vertical gradients (90 degrees) over 22 px, the tree's ItemHeight, so each group bar
            // shades top to bottom within its row.
            brush103060 = new LinearGradientBrush(new Rectangle(0, 0, 256, 22), Color.FromArgb(250, 238, 66), Color.FromArgb(253, 98, 5), 90);
            brushComGroup = new LinearGradientBrush(new Rectangle(0, 0, 256, 22), Color.FromArgb(191, 248, 6), Color.FromArgb(123, 148, 4), 90);
            // The list is static, so it is fetched once per process; an empty result is fetched
            // again at the next construction.
            if (_103060GroupIds.Count == 0)
            {
                _103060GroupIds = CMSPlugin.olDataService.Get10_30_60GroupIds();
            }
            // Frequency data is computed only while all three period dictionaries are empty, which
            // in practice means the first instance; later instances reuse what the service already
            // holds.
            if (CMSPlugin.olDataService.Timeslot1Contactfreq.Count == 0 && CMSPlugin.olDataService.Timeslot2Contactfreq.Count == 0 && CMSPlugin.olDataService.Timeslot3Contactfreq.Count == 0)
            {
                List<string> conIds = new List<string>();
                // Collects the entry ID of every contact node in the tree, once per node, so a
                // contact in several groups is listed more than once.
                CheckAllContactNodes(treeViewGroupdata.Nodes, ref conIds);
                CMSPlugin.olDataService.InitialPeriodContactFrequencyByContact(conIds);
                // Starts on the second period, in step with curPeriod = 1.
                curFrequencyDic = CMSPlugin.olDataService.Timeslot2Contactfreq;
            }
        }

        /// <summary>
        /// Depth-first walk: group nodes are descended, and every other node is read as an
        /// OLContact and its entry ID appended.
        /// </summary>
        private void CheckAllContactNodes(TreeNodeCollection tnc, ref List<string> conIds)
        {
            foreach (TreeNode tn in tnc)
            {
                if (tn.Tag is OLDistribution)
                {
                    CheckAllContactNodes(tn.Nodes, ref conIds);
                }
                else
                {
                    conIds.Add((tn.Tag as OLContact).CEntryID);
                }
            }
        }

        /// <summary>
        /// The asyncb callback, run once per freqcyd.BeginInvoke. When the tree has no window
        /// handle, neither EndInvoke nor the repaint runs.
        /// </summary>
        public void AsyncCallbackMethod(IAsyncResult myIAsyncResult)
        {
            // EndInvoke pairs with the BeginInvoke call and rethrows any exception raised by
            // AsyncAddContactFrequency. The callback runs on a thread-pool thread, not the UI
            // thread, so both run on the tree's thread, while the tree's window is open.
            if (treeViewGroupdata.IsHandleCreated)
            {
                treeViewGroupdata.BeginInvoke(new MethodInvoker(delegate
                {
                    freqcyd.EndInvoke(myIAsyncResult);
                    // Repaints so DrawNode redraws the bars from the updated dictionary.
                    treeViewGroupdata.Refresh();
                }));
            }
        }
        #endregion

        /// <summary>
        /// Applies a change reported by the parent form: intrp_add puts a contact under every node
        /// of the named group at any depth, intrp_move takes it out, intrp_delSource deletes the
        /// contact everywhere along with its grid row and frequency, and ol_del removes every node
        /// of a list. Each path ends in a repaint so counts and bars are recomputed.
        /// </summary>
        private void userCheckView_UserCheckViewEvent(Opptype oppType, OLDistribution distFarther, OLContact conAdd)
        {
            switch (oppType)
            {
                case Opptype.intrp_add:
                    // Top-level nodes are matched here and deeper nodes by
                    // IterateAddConToDistEvent, so a group nested in several places gets the
                    // contact under each copy.
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                    {
                        if ((dnode.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                        {
                            TreeNode conNode = new TreeNode();
                            conNode.Name = conAdd.CName;
                            conNode.Text = conAdd.CName;
                            conNode.Tag = conAdd;
                            (dnode.Tag as OLDistribution).ContactMembers.Add(conAdd);
                            dnode.Nodes.Add(conNode);
                            // Re-tags the group's children so the new node shows the contact
                            // image.
                            InitTreeViewImg(dnode.Nodes);
                        }
                        IterateAddConToDistEvent(dnode, distFarther, conAdd);
                    }
                    // The contact's frequency is computed after its nodes exist; the callback then
                    // repaints with the new data.
                    freqcyd.BeginInvoke(conAdd.CEntryID, asyncb, null);
                    break;
                case Opptype.intrp_move:
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                    {
                        if ((dnode.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                        {
                            // Index-based walk over the top-level group's direct children,
                            // removing the contact from both the node list and the Tag's
                            // ContactMembers.
                            for (int i = 0; i < dnode.Nodes.Count; i++)
                            {
                                if (dnode.Nodes[i].Tag is OLContact)
                                {
                                    if ((dnode.Nodes[i].Tag as OLContact).CEntryID == conAdd.CEntryID)
                                    {
                                        (dnode.Tag as OLDistribution).ContactMembers.Remove(dnode.Nodes[i].Tag as OLContact);
                                        dnode.Nodes.Remove(dnode.Nodes[i]);
                                    }
                                }
                            }
                        }
                        // Applies the same removal to nested copies of the group.
                        IterateRemoveConFromDistEvent(dnode, distFarther, conAdd);
                    }
                    break;
                case Opptype.intrp_delSource:
                    // The search-grid row goes first, then every node of the contact at every
                    // depth.
                    AsyncDatagridviewDeleteContact(conAdd.CEntryID);
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                    {
                        IterateDeleteCon(dnode, conAdd.CEntryID);
                    }
                    // A contact found in Timeslot1Contactfreq is taken to have frequency data;
                    // after removing it, the current dictionary is read again so bars and maxima
                    // drop it.
                    if (CMSPlugin.olDataService.Timeslot1Contactfreq.ContainsKey(conAdd.CEntryID))
                    {
                        CMSPlugin.olDataService.RemoveContactFrequencyFromPeriod(conAdd.CEntryID);
                        ResetCurFreqcyDictionary();
                    }
                    break;
                case Opptype.ol_del:
                    // A copy of the list: removing a node from the list walked skips the next one.
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes.Cast<TreeNode>().ToList())
                    {
                        // Matches the top-level node; IterateDeleteDist then removes nested copies
                        // under every other group.
                        if ((dnode.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                        {
                            this.treeViewGroupdata.Nodes.Remove(dnode);
                        }
                        IterateDeleteDist(dnode, distFarther.DistEntryID);
                    }
                    break;
            }
            // Repaints because DrawNode recomputes counts, sums and maxima on every paint.
            treeViewGroupdata.Refresh();
        }

        /// <summary>
        /// Walks only group nodes; at each one whose entry ID matches it adds the contact both to
        /// the Tag's ContactMembers and as a node, so DrawNode's member count includes it. The walk
        /// continues below a match, so copies nested inside that group are updated too.
        /// </summary>
        private void IterateAddConToDistEvent(TreeNode curNode, OLDistribution farDist, OLContact conAdd)
        {
            foreach (TreeNode tn in curNode.Nodes)
            {
                if (tn.Tag is OLDistribution)
                {
                    if ((tn.Tag as OLDistribution).DistEntryID == farDist.DistEntryID)
                    {
                        TreeNode conNode = new TreeNode();
                        conNode.Name = conAdd.CName;
                        conNode.Text = conAdd.CName;
                        conNode.Tag = conAdd;
                        (tn.Tag as OLDistribution).ContactMembers.Add(conAdd);
                        tn.Nodes.Add(conNode);
                        InitTreeViewImg(tn.Nodes);
                    }
                    IterateAddConToDistEvent(tn, farDist, conAdd);
                }
            }
        }

        /// <summary>
        /// Mirror of IterateAddConToDistEvent: at each group node with the given entry ID it takes
        /// the contact out of ContactMembers and out of the child nodes, then keeps descending.
        /// </summary>
        private void IterateRemoveConFromDistEvent(TreeNode curNode, OLDistribution farDist, OLContact conRmv)
        {
            foreach (TreeNode tn in curNode.Nodes)
            {
                if (tn.Tag is OLDistribution)
                {
                    if ((tn.Tag as OLDistribution).DistEntryID == farDist.DistEntryID)
                    {
                        for (int i = 0; i < tn.Nodes.Count; i++)
                        {
                            if (tn.Nodes[i].Tag is OLContact && (tn.Nodes[i].Tag as OLContact).CEntryID == conRmv.CEntryID)
                            {
                                (tn.Tag as OLDistribution).ContactMembers.Remove(tn.Nodes[i].Tag as OLContact);
                                tn.Nodes.Remove(tn.Nodes[i]);
                            }
                        }
                    }
                    IterateRemoveConFromDistEvent(tn, farDist, conRmv);
                }
            }
        }

        /// <summary>
        /// Applies an Outlook item change: isConOpp picks the contact cases, otherwise the
        /// distribution-list cases. Each case that looks the item up returns early when the service
        /// has no object for the entry ID, leaving the tree as it was and unrepainted.
        /// </summary>
        private void parentForm_UserCheckViewOLDataEvent(string objEntryId, Opptype oppFlag, bool isConOpp)
        {
            if (isConOpp)
            {
                switch (oppFlag)
                {
                    case Opptype.ol_edit:
                        // Fetches the changed contact afresh so its new name can be copied onto
                        // every node.
                        OLContact changedCon = CMSPlugin.olDataService.ReturnOLContactItemByEntryID(objEntryId);
                        if (changedCon == null)
                        {
                            return;
                        }
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                        {
                            // Renames matching contact nodes at every depth and gives them the
                            // fresh object as Tag.
                            IterateEditChangedCon(dnode, changedCon);
                        }
                        break;
                    case Opptype.ol_del:
                        // Same sequence as the intrp_delSource case: grid row, every tree node,
                        // then frequency data.
                        AsyncDatagridviewDeleteContact(objEntryId);
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                        {
                            IterateDeleteCon(dnode, objEntryId);
                        }
                        if (CMSPlugin.olDataService.Timeslot1Contactfreq.ContainsKey(objEntryId))
                        {
                            CMSPlugin.olDataService.RemoveContactFrequencyFromPeriod(objEntryId);
                            ResetCurFreqcyDictionary();
                        }
                        treeViewGroupdata.Refresh();
                        break;
                }
            }
            else
            {
                switch (oppFlag)
                {
                    case Opptype.ol_add:
                        // A new list is appended as the last top-level node, not at its
                        // OrderIndex, so its position can differ from what a rebuild would give.
                        OLDistribution newDist = CMSPlugin.olDataService.ReturnOLDistributionByEntryID(objEntryId);
                        if (newDist == null)
                        {
                            return;
                        }
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                        {
                            // Only top-level nodes are checked, so a list already shown at the top
                            // level is not added twice.
                            if ((dnode.Tag as OLDistribution).DistEntryID == objEntryId)
                            {
                                return;
                            }
                        }
                        TreeNode tmpDnode = new TreeNode();
                        tmpDnode.Name = newDist.DistName;
                        tmpDnode.Text = newDist.DistName;
                        tmpDnode.Tag = newDist;
                        this.treeViewGroupdata.Nodes.Add(tmpDnode);
                        // Builds the new node's whole subtree of sub-lists and contacts.
                        InitialSubNodForDRV(tmpDnode, newDist);
                        break;
                    case Opptype.ol_edit:
                        // Fetches the edited list so its new name can be copied onto every node
                        // that shows it.
                        OLDistribution changedDist = CMSPlugin.olDataService.ReturnOLDistributionByEntryID(objEntryId);
                        if (changedDist == null)
                        {
                            return;
                        }
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                        {
                            if ((dnode.Tag as OLDistribution).DistEntryID == objEntryId)
                            {
                                dnode.Name = changedDist.DistName;
                                dnode.Text = changedDist.DistName;
                                // Only the name changes: the Tag keeps the members and
                                // sub-groups that the count and average are drawn from.
                                (dnode.Tag as OLDistribution).DistName = changedDist.DistName;
                            }
                            // Renames nested copies of the same list under this top-level node.
                            IterateEditChangedDist(dnode, changedDist);
                        }
                        break;
                    case Opptype.ol_del:
                        // A copy of the list: removing a node from the list walked skips the next one.
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes.Cast<TreeNode>().ToList())
                        {
                            if ((dnode.Tag as OLDistribution).DistEntryID == objEntryId)
                            {
                                this.treeViewGroupdata.Nodes.Remove(dnode);
                            }
                            IterateDeleteDist(dnode, objEntryId);
                        }
                        break;
                }
                treeViewGroupdata.Refresh();
            }
        }

        /// <summary>
        /// Renames every group node with the given entry ID below curNode, on both the node and its
        /// Tag, and descends into every group node including the renamed ones.
        /// </summary>
        private void IterateEditChangedDist(TreeNode curNode, OLDistribution chgdDist)
        {
            foreach (TreeNode tn in curNode.Nodes)
            {
                if (tn.Tag is OLDistribution)
                {
                    if ((tn.Tag as OLDistribution).DistEntryID == chgdDist.DistEntryID)
                    {
                        tn.Name = chgdDist.DistName;
                        tn.Text = chgdDist.DistName;
                        (tn.Tag as OLDistribution).DistName = chgdDist.DistName;
                    }
                    IterateEditChangedDist(tn, chgdDist);
                }
            }
        }

        /// <summary>
        /// Removes every nested node of the given list below curNode, and the list itself from the
        /// parent's SubDistributions, so ancestors' counts and averages drop it. The walk continues
        /// into each child, removed ones included, which has no effect on the result.
        /// </summary>
        private void IterateDeleteDist(TreeNode curNode, string delEntryId)
        {
            // A copy of the list: removing a node from the list walked skips the next one.
            foreach (TreeNode tn in curNode.Nodes.Cast<TreeNode>().ToList())
            {
                if (tn.Tag is OLDistribution && (tn.Tag as OLDistribution).DistEntryID == delEntryId)
                {
                    (curNode.Tag as OLDistribution).SubDistributions.Remove(tn.Tag as OLDistribution);
                    curNode.Nodes.Remove(tn);
                }
                IterateDeleteDist(tn, delEntryId);
            }
        }

        /// <summary>
        /// Group nodes without children are not descended. Matching contact nodes take the new name
        /// and the fresh object as Tag.
        /// </summary>
        private void IterateEditChangedCon(TreeNode curNode, OLContact conEdit)
        {
            foreach (TreeNode tn in curNode.Nodes)
            {
                if (tn.Tag is OLDistribution && tn.Nodes.Count != 0)
                {
                    IterateEditChangedCon(tn, conEdit);
                }
                else if (tn.Tag is OLContact)
                {
                    if ((tn.Tag as OLContact).CEntryID == conEdit.CEntryID)
                    {
                        tn.Name = conEdit.CName;
                        tn.Text = conEdit.CName;
                        tn.Tag = conEdit;
                    }
                }
            }
        }

        /// <summary>
        /// Descends into non-empty group nodes; a matching contact is taken out of its parent
        /// group's ContactMembers and out of the tree. The single &amp; evaluates both sides, which
        /// has no side effects here.
        /// </summary>
        private void IterateDeleteCon(TreeNode curNode, string delEntryId)
        {
            // A copy of the list: removing a node from the list walked skips the next one.
            foreach (TreeNode tn in curNode.Nodes.Cast<TreeNode>().ToList())
            {
                if (tn.Tag is OLDistribution & tn.Nodes.Count != 0)
                {
                    IterateDeleteCon(tn, delEntryId);
                }
                else if (tn.Tag is OLContact && (tn.Tag as OLContact).CEntryID == delEntryId)
                {
                    (curNode.Tag as OLDistribution).ContactMembers.Remove(tn.Tag as OLContact);
                    // As .NET's Nodes.Remove does for a node of any level (Mono's only removes top-level ones).
                    tn.Remove();
                }
            }
        }

        #region PainterMethod

        /// <summary>
        /// Runs through freqcyd.BeginInvoke. A contact already in Timeslot1Contactfreq is taken to
        /// have frequency data and is skipped. The reset afterwards re-reads the dictionary for the
        /// current period from the service. The tree paints from these dictionaries on its own
        /// thread, so they change on that thread too.
        /// </summary>
        private void AsyncAddContactFrequency(string entryId)
        {
            // Invoke blocks this pool thread until the body has run on the tree's thread, so
            // AsyncCallbackMethod only follows once the dictionary work is done.
            treeViewGroupdata.Invoke(new MethodInvoker(delegate
            {
                if (!CMSPlugin.olDataService.Timeslot1Contactfreq.ContainsKey(entryId))
                {
                    CMSPlugin.olDataService.AddContactFrequencyToPeriod(entryId, false);
                    ResetCurFreqcyDictionary();
                }
            }));
        }

        /// <summary>
        /// Paints the control's own surface behind its children: a 36 px gradient bar at the left,
        /// two vertical dividers and a vertical caption near the bottom of the bar.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (pen != null)
            {
                pen.Dispose();
            }
            if (captionBrush != null)
            {
                captionBrush.Dispose();
            }
            if (leftBarBrush != null)
            {
                leftBarBrush.Dispose();
            }
            pen = new Pen(Color.FromArgb(0, 60, 116), 1);
            captionBrush = new SolidBrush(Color.FromArgb(0, 60, 116));
            // leftBarBrush depends on the current Height, so it is recreated on each paint. The
            // previous static brushes are disposed first.
            leftBarBrush = new LinearGradientBrush(new Rectangle(0, 0, 36, Height), Color.FromArgb(197, 222, 255), Color.FromArgb(235, 243, 255), 0f);
            e.Graphics.FillRectangle(leftBarBrush, 0, 0, 36, Height);
            // Divider just right of the 36 px bar.
            e.Graphics.DrawLine(pen, new Point(37, 0), new Point(37, Height));
            // Tracks the fixed-width right panel: with the designer's 737 px width it falls at x =
            // 400, next to the split at 397, and moves right as the control widens.
            e.Graphics.DrawLine(pen, new Point(Width - 337, 0), new Point(Width - 337, Height));

            string drawString = CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_DistPropertyView"];
            // Font and format are created per paint and disposed at the end of it.
            System.Drawing.Font drawFont = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Point);
            StringFormat drawFormat = new StringFormat();
            // DirectionVertical runs the text top to bottom, placed at x = 3 inside the bar and
            // starting 154 px above the bottom edge.
            drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;
            captionBrush.Dispose();
            // The caption uses a grey brush instead of the dark blue one made above.
            captionBrush = new SolidBrush(Color.FromArgb(102, 102, 126));
            e.Graphics.DrawString(drawString, drawFont, captionBrush, 3, Height - 154, drawFormat);
            drawFont.Dispose();
            drawFormat.Dispose();
        }

        /// <summary>
        /// Shared by all three grids for header cells only (row index -1); data cells paint as
        /// usual. The style is always taken from dataGridGroupViewHeader, so the search grids'
        /// headers use its colours, font and centred alignment.
        /// </summary>
        private void dataGridViews_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                GridDrawCustomHeaderColumns(dataGridGroupViewHeader, e, Resources.titlebarBlit, DGVHeaderImageAlignments.None);
            }
        }

        /// <summary>
        /// Fills the cell with the header back colour, draws the image as Style asks, then the text
        /// aligned like the header style, and sets Handled so the default painting does not draw
        /// over it. With DGVHeaderImageAlignments.None the default case stretches the image over
        /// the cell.
        /// </summary>
        private void GridDrawCustomHeaderColumns(DataGridView dgv, DataGridViewCellPaintingEventArgs e, Image img, DGVHeaderImageAlignments Style)
        {
            Graphics g = e.Graphics;
            using (SolidBrush backBrush = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.BackColor))
            {
                g.FillRectangle(backBrush, e.CellBounds);
            }
            if (img != null)
            {
                switch (Style)
                {
                    case DGVHeaderImageAlignments.Fit:
                        g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        break;
                    case DGVHeaderImageAlignments.MiddleCenter:
                        // Centres the image at its own size: a 20 px image in a 60 px cell
                        // starting at x = 100 is drawn at x = 120.
                        g.DrawImage(img, (e.CellBounds.Width - img.Width) / 2 + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.MiddleLeft:
                        g.DrawImage(img, e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.MiddleRight:
                        g.DrawImage(img, e.CellBounds.Width - img.Width + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                        break;
                    case DGVHeaderImageAlignments.Tile:
                        // Tiles over the whole clip area, not just the cell; the texture starts at
                        // the graphics origin.
                        using (TextureBrush brush = new TextureBrush(img, WrapMode.Tile))
                        {
                            g.FillRectangle(brush, e.ClipBounds);
                        }
                        break;
                    default:
                        g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        break;
                }
            }

            // A header without a value gets background and image only.
            if (e.Value == null)
            { e.Handled = true; return; }
            StringFormat sf = new StringFormat();
            try
            {
                // Maps the nine content alignments onto horizontal and vertical string alignment;
                // any other value leaves the StringFormat's defaults, near and near.
                switch (dgv.ColumnHeadersDefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.BottomCenter: sf.Alignment = StringAlignment.Center; sf.LineAlignment = StringAlignment.Far; break;
                    case DataGridViewContentAlignment.BottomLeft: sf.Alignment = StringAlignment.Near; sf.LineAlignment = StringAlignment.Far; break;
                    case DataGridViewContentAlignment.BottomRight: sf.Alignment = StringAlignment.Far; sf.LineAlignment = StringAlignment.Far; break;
                    case DataGridViewContentAlignment.MiddleCenter: sf.Alignment = StringAlignment.Center; sf.LineAlignment = StringAlignment.Center; break;
                    case DataGridViewContentAlignment.MiddleLeft: sf.Alignment = StringAlignment.Near; sf.LineAlignment = StringAlignment.Center; break;
                    case DataGridViewContentAlignment.MiddleRight: sf.Alignment = StringAlignment.Far; sf.LineAlignment = StringAlignment.Center; break;
                    case DataGridViewContentAlignment.TopCenter: sf.Alignment = StringAlignment.Center; sf.LineAlignment = StringAlignment.Near; break;
                    case DataGridViewContentAlignment.TopLeft: sf.Alignment = StringAlignment.Near; sf.LineAlignment = StringAlignment.Near; break;
                    case DataGridViewContentAlignment.TopRight: sf.Alignment = StringAlignment.Far; sf.LineAlignment = StringAlignment.Near; break;
                }
                // No hotkey prefix, so an ampersand in a header prints as itself.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                sf.Trimming = StringTrimming.None;

                using (SolidBrush textBrush = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.ForeColor))
                {
                    g.DrawString(e.Value.ToString(), dgv.ColumnHeadersDefaultCellStyle.Font, textBrush, e.CellBounds, sf);
                }
            }
            finally
            {
                if (sf != null)
                    sf.Dispose();
            }
            e.Handled = true;
        }

        #endregion

        #region TreeViewAction
        /// <summary>
        /// Reads the cursor at click time and selects the node under it; a click on empty space
        /// changes nothing. Contact nodes are only created under group nodes, so a contact's parent
        /// becomes the current group.
        /// </summary>
        private void treeViewGroupdata_Click(object sender, EventArgs e)
        {
            Point clientPoint = treeViewGroupdata.PointToClient(Control.MousePosition);
            TreeNode mouseNode = treeViewGroupdata.GetNodeAt(clientPoint);
            if (mouseNode != null)
            {
                this.treeViewGroupdata.SelectedNode = mouseNode;
                this.CurrentSelNode = mouseNode;
                this.CurrentSel = mouseNode.Tag;

                if (mouseNode.Tag is OLDistribution)
                    CurrentGroupNode = mouseNode;
                else
                    CurrentGroupNode = mouseNode.Parent;
                this.labelTextCurGroup.Text = CurrentGroupNode.Text;
            }
        }

        /// <summary>
        /// Also runs for keyboard moves and for SelectedNode assignments such as those in DragOver,
        /// so the current group follows the highlighted node during a drag.
        /// </summary>
        private void treeViewGroupdata_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.treeViewGroupdata.SelectedNode = e.Node;
            this.CurrentSelNode = e.Node;
            this.CurrentSel = e.Node.Tag;

            if (e.Node.Tag is OLDistribution)
                CurrentGroupNode = e.Node;
            else
                CurrentGroupNode = e.Node.Parent;
            this.labelTextCurGroup.Text = CurrentGroupNode.Text;
        }

        /// <summary>
        /// Paints one row across the header grid's columns: the name area, then for each later
        /// column a rectangle shifted by the previous column's width. Column 1 shows a type label
        /// for contacts or the recursive member count for groups; column 2 shows a bar and a
        /// number. The widths are read on every paint, so a resize of the name column moves the
        /// other two.
        /// </summary>
        private void treeViewGroupdata_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
            object tag = e.Node.Tag;
            Rectangle rc = e.Bounds;
            // A node without a font of its own is drawn in the tree's, as .NET does for a null font
            // (Mono throws on one).
            Font nodeFont = e.Node.NodeFont ?? treeViewGroupdata.Font;
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                if ((e.State & TreeNodeStates.Focused) != 0)
                {
                    // The highlight spans the name and count columns; with widths 248 and 68 it is
                    // 316 px wide, leaving the rate column unhighlighted.
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, rc.X, rc.Y, dataGridGroupViewHeader.Columns[0].Width + dataGridGroupViewHeader.Columns[1].Width, rc.Height);
                }
                else
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, rc.X, rc.Y, dataGridGroupViewHeader.Columns[0].Width + dataGridGroupViewHeader.Columns[1].Width, rc.Height);
                }
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, rc);
            }
            e.Graphics.DrawRectangle(SystemPens.Control, rc);
            // Starting from e.Bounds, pass 1 shifts by the name column's width into the count
            // column and pass 2 by the count column's width into the rate column: widths 248, 68
            // and 134 put them at offsets 248 and 316.
            for (int i = 1; i < dataGridGroupViewHeader.Columns.Count; i++)
            {
                rc.Offset(dataGridGroupViewHeader.Columns[i - 1].Width, 0);
                rc.Width = dataGridGroupViewHeader.Columns[i].Width;
                e.Graphics.DrawRectangle(SystemPens.Control, rc);
                TextFormatFlags flags = TextFormatFlags.EndEllipsis;
                switch (dataGridGroupViewHeader.Columns[i].DefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.MiddleCenter:
                        flags = flags | TextFormatFlags.HorizontalCenter;
                        break;
                    case DataGridViewContentAlignment.MiddleLeft:
                        flags = flags;
                        break;
                    case DataGridViewContentAlignment.MiddleRight:
                        flags = flags | TextFormatFlags.Right;
                        break;
                }
                // Text sits one pixel lower; the line after the column's drawing undoes it so the
                // next offset keeps the row's top.
                rc.Y += 1;
                if (i == 1)
                {
                    Color cl;
                    if ((e.State & TreeNodeStates.Selected) != 0 && (e.State & TreeNodeStates.Focused) != 0)
                    {
                        cl = Color.White;
                    }
                    else
                    {
                        cl = Color.Black;
                    }
                    // Contacts show a fixed localized label in the count column.
                    if (tag is OLContact)
                    {
                        TextRenderer.DrawText(e.Graphics, CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TreeNodeType1"], nodeFont, rc, cl, flags);
                    }
                    else
                    {
                        int distributionMembers = 0;
                        // Groups show all contact memberships under them, at every depth.
                        ReturnDistMembersCount(tag as OLDistribution, ref distributionMembers);
                        TextRenderer.DrawText(e.Graphics, string.Format(CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_TreeNodeType2"], distributionMembers.ToString()), nodeFont, rc, cl, flags);
                    }
                }
                else if (tag is OLContact)
                {
                    string entryId = (tag as OLContact).CEntryID;
                    int frequency = 0;
                    // A contact missing from the dictionary keeps frequency 0.
                    curFrequencyDic.TryGetValue(entryId, out frequency);
                    // The bar scale comes from Calc.CalcMaxValueInDictionary over the whole
                    // current dictionary, read again for each contact row painted.
                    int maxVal = Calc.CalcMaxValueInDictionary(curFrequencyDic);
                    if (maxVal != 0)
                    {
                        // The column width is divided as a float, so the top frequency fills the
                        // column: with a 134 px column and a top frequency of 50, a contact at 50
                        // draws a 134 px bar and one at 25 a 67 px bar. A maxVal of zero skips the
                        // bar, so nothing is divided by zero.
                        float walen = frequency * ((float)dataGridGroupViewHeader.Columns[2].Width / maxVal);
                        e.Graphics.FillRectangle(brushFreq, rc.X + 1, rc.Y + 5, walen, rc.Height - 11);
                    }
                    // The count in brackets is drawn over the bar, for example "[25]".
                    string showFreqcy = "[" + frequency + "]";
                    TextRenderer.DrawText(e.Graphics, showFreqcy, nodeFont, new Rectangle(rc.X, rc.Y + 2, rc.Width, rc.Height), Color.Black, flags);
                }
                else
                {
                    int allGroupFrq = 0;
                    // A group's figure is its summed contact frequency divided by its membership
                    // count, both recursive: contacts at 4 and 6 plus a sub-list holding one at 2
                    // give 12 / 3 = 4.00. A group with no members shows 0.
                    ReturnAllSubContactFrequency(e.Node.Tag as OLDistribution, ref allGroupFrq);
                    int distributionMembers = 0;
                    ReturnDistMembersCount(tag as OLDistribution, ref distributionMembers);
                    float avgWalen = (distributionMembers == 0 ? 0 : (float)allGroupFrq / distributionMembers);
                    // Group bars are scaled against the highest average among the top-level
                    // groups.
                    float maxVal = CalcMaxGroupFrequencyValue();
                    if (maxVal != 0)
                    {
                        // The width is divided as a float: with a 134 px column, a top average of
                        // 8 and a group average of 4, the bar is 67 px.
                        float fwalen = avgWalen * (dataGridGroupViewHeader.Columns[2].Width / maxVal);
                        string distId = (e.Node.Tag as OLDistribution).DistEntryID;
                        // Groups listed in _103060GroupIds get the yellow-to-orange bar, the rest
                        // the green one.
                        if (_103060GroupIds.Contains(distId))
                        {
                            e.Graphics.FillRectangle(brush103060, rc.X + 1, rc.Y + 3, fwalen, rc.Height - 7);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(brushComGroup, rc.X + 1, rc.Y + 3, fwalen, rc.Height - 7);
                        }
                    }
                    // Two decimals in brackets, for example "(4.00)", using the current culture's
                    // decimal separator.
                    string showFreqcy = "(" + avgWalen.ToString("f2") + ")";
                    TextRenderer.DrawText(e.Graphics, showFreqcy, nodeFont, new Rectangle(rc.X, rc.Y + 3, rc.Width, rc.Height), Color.Black, flags);
                }
                rc.Y -= 1;
            }
        }

        /// <summary>
        /// Computes the same average as DrawNode for each top-level group and returns the value
        /// Calc.CalcMaxValueInlist gives for that list; it runs again for every group row painted.
        /// </summary>
        private float CalcMaxGroupFrequencyValue()
        {
            List<float> allAvgFrq = new List<float>();
            foreach (TreeNode dnode in treeViewGroupdata.Nodes)
            {
                if (dnode.Tag is OLDistribution)
                {
                    int allGroupFrq = 0;
                    ReturnAllSubContactFrequency(dnode.Tag as OLDistribution, ref allGroupFrq);
                    int distributionMembers = 0;
                    ReturnDistMembersCount(dnode.Tag as OLDistribution, ref distributionMembers);
                    float avgWalen = (distributionMembers == 0 ? 0 : (float)allGroupFrq / distributionMembers);
                    allAvgFrq.Add(avgWalen);
                }
            }
            return Calc.CalcMaxValueInlist(allAvgFrq);
        }

        /// <summary>
        /// Adds to groupFrq rather than returning a value, so callers start it at 0. Each
        /// membership counts, so a contact in two nested lists adds its frequency twice, matching
        /// ReturnDistMembersCount, which counts it twice.
        /// </summary>
        private void ReturnAllSubContactFrequency(OLDistribution curDist, ref int groupFrq)
        {
            int tmpFreq;
            foreach (OLContact xn in curDist.ContactMembers)
            {
                tmpFreq = 0;
                curFrequencyDic.TryGetValue(xn.CEntryID, out tmpFreq);
                groupFrq = groupFrq + tmpFreq;
            }
            if (curDist.SubDistributions.Count > 0)
            {
                for (int i = 0; i < curDist.SubDistributions.Count; i++)
                {
                    ReturnAllSubContactFrequency(curDist.SubDistributions[i], ref groupFrq);
                }
            }
        }

        /// <summary>
        /// Adds one per contact membership at every depth to members, which the caller starts at 0.
        /// </summary>
        private void ReturnDistMembersCount(OLDistribution curDist, ref int members)
        {
            foreach (OLContact xn in curDist.ContactMembers)
            {
                members = members + 1;
            }
            foreach (OLDistribution dn in curDist.SubDistributions)
            {
                ReturnDistMembersCount(dn, ref members);
            }
        }

        /// <summary>
        /// Setting a child's Checked raises AfterCheck for that child too, so a check or uncheck
        /// cascades down every level. Parents are not updated from their children.
        /// </summary>
        private void treeViewGroupdata_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    tn.Checked = e.Node.Checked;
                }
            }
        }

        /// <summary>
        /// A dragged tree node shows Move; anything else, including a grid row, shows Copy.
        /// DragDrop acts only on tree nodes and grid rows.
        /// </summary>
        private void treeViewGroupdata_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles grid rows and tree nodes separately. A row dropped on any node is added to
        /// CurrentGroupNode, which DragOver has already moved to the node under the pointer through
        /// AfterSelect, so dropping on a contact adds to that contact's group.
        /// </summary>
        private void treeViewGroupdata_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
            {
                Point clientPoint = treeViewGroupdata.PointToClient(new Point(e.X, e.Y));
                TreeViewHitTestInfo hitTest = treeViewGroupdata.HitTest(clientPoint);
                if (hitTest.Node != null)
                {
                    DataGridViewRow row = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                    if (row.Tag is OLContact)
                    {
                        AddContactFromDGVToTreeView(row.Tag as OLContact);
                    }
                    else
                    {
                        AddGroupFromDGVToTreeView(row.Tag as OLDistribution);
                    }
                    treeViewGroupdata.Refresh();
                }
            }

            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                TreeNode sourceNode;
                // The target is the node under the pointer; AddConOrDistItem acts only when it is
                // a group.
                Point clientPoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode myTargetNode = ((TreeView)sender).GetNodeAt(clientPoint);
                sourceNode = (TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));
                CurrentSelNode = myTargetNode;
                CurrentMoveNode = sourceNode;
                // The source's parent is recorded now, before AddConOrDistItem rebuilds the tree.
                CurrentModeNodeParent = sourceNode.Parent;
                if (CurrentSelNode == null || CurrentMoveNode == null)
                {
                    return;
                }
                AddConOrDistItem();
            }
        }

        /// <summary>
        /// Keeps the selection on the node under the pointer during a drag; over empty space the
        /// selection becomes null.
        /// </summary>
        private void treeViewGroupdata_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = treeViewGroupdata.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo hitTest = treeViewGroupdata.HitTest(clientPoint);
            treeViewGroupdata.SelectedNode = hitTest.Node;
        }

        /// <summary>
        /// Only left-button drags of nodes that have a parent start, so every move has a source
        /// group to leave.
        /// </summary>
        private void treeViewGroupdata_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode item = e.Item as TreeNode;
            if (e.Button == MouseButtons.Left && item != null && item.Parent != null)
            {
                treeViewGroupdata.DoDragDrop(item, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            }
        }
        #endregion

        #region AutoSizeColumn
        /// <summary>
        /// Width of the tree's name column: above 855 px of control width it is 52.5 percent, so
        /// 1000 px gives 525; at 855 or less it is 248. The other two columns keep fixed widths.
        /// </summary>
        private void dataGridGroupViewHeader_ClientSizeChanged(object sender, EventArgs e)
        {
            if (this.Width > 855)
            {
                dataGridGroupViewHeader.Columns[0].Width = Convert.ToInt32(this.Width * 0.525);
            }
            else
            {
                dataGridGroupViewHeader.Columns[0].Width = 248;
            }
        }

        /// <summary>
        /// Sets every node's Checked; AfterCheck also cascades each change downward.
        /// </summary>
        private void CheckOrNoCheckAllTree(bool ifCheck)
        {
            foreach (TreeNode dnode in treeViewGroupdata.Nodes)
            {
                dnode.Checked = ifCheck;
                CheckAllChildNodes(dnode, ifCheck);
            }
        }

        /// <summary>
        /// Sets Checked on every descendant at every depth.
        /// </summary>
        public void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Clears the duplicate list, then collects checked contact nodes below each top-level
        /// node. A top-level node's own check is not tested, only its children's.
        /// </summary>
        private List<TreeNode> ReturnAllCheckedTreeNode()
        {
            List<TreeNode> tnCheckedList = new List<TreeNode>();
            tmpSendMailList.Clear();
            foreach (TreeNode dnode in treeViewGroupdata.Nodes)
            {
                GetAllCheckedNode(dnode, tnCheckedList);
            }
            return tnCheckedList;
        }

        /// <summary>
        /// Descends only into checked groups, so a checked contact under an unchecked sub-group is
        /// not collected. A contact's second occurrence is skipped by entry ID.
        /// </summary>
        private void GetAllCheckedNode(TreeNode curNode, List<TreeNode> tnCheckedList)
        {
            foreach (TreeNode tn in curNode.Nodes)
            {
                if (tn.Checked && tn.Tag is OLDistribution)
                {
                    GetAllCheckedNode(tn, tnCheckedList);
                }
                else if (tn.Checked && tn.Tag is OLContact && !tmpSendMailList.Contains((tn.Tag as OLContact).CEntryID))
                {
                    tmpSendMailList.Add((tn.Tag as OLContact).CEntryID);
                    tnCheckedList.Add(tn);
                }
            }
        }
        #endregion

        #region CRUD Contact or Distribution
        private void dataGridGroupViewHeader_Click(object sender, EventArgs e)
        {
            // Clicks on the header move focus to the tree, so the selected row paints in the
            // focused highlight colours.
            this.treeViewGroupdata.Focus();
        }

        /// <summary>
        /// Finishes a node drop onto a group: contacts go through MigrateContactObj and lists
        /// through MigrateDistlistObj, with the status bar reporting the result. Then the tree is
        /// rebuilt from the service, success or not, and the top-level nodes named like the old
        /// parent and the target are expanded.
        /// </summary>
        private void AddConOrDistItem()
        {
            if (CurrentSelNode.Tag is OLDistribution)
            {
                if (CurrentMoveNode.Tag is OLContact)
                {
                    bool isok = CMSPlugin.olDataService.MigrateContactObj(CurrentMoveNode.Tag as OLContact, CurrentModeNodeParent.Tag as OLDistribution, CurrentSelNode.Tag as OLDistribution);
                    if (isok)
                    {
                        parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactMigrateOk"],
                                                (CurrentMoveNode.Tag as OLContact).CName, (CurrentSelNode.Tag as OLDistribution).DistName));
                    }
                    else
                    {
                        parentForm.SetStatuBarText(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["MigrateFailed"]);
                    }
                }
                else if (CurrentMoveNode.Tag is OLDistribution)
                {
                    bool isok = CMSPlugin.olDataService.MigrateDistlistObj(CurrentMoveNode.Tag as OLDistribution, CurrentModeNodeParent.Tag as OLDistribution, CurrentSelNode.Tag as OLDistribution);
                    if (isok)
                    {
                        parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistMigrateOk"],
                                                (CurrentMoveNode.Tag as OLDistribution).DistName, (CurrentSelNode.Tag as OLDistribution).DistName));
                    }
                    else
                    {
                        parentForm.SetStatuBarText(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["MigrateFailed"]);
                    }
                }

                // The rebuild replaces every node; the recorded node fields stay readable for the
                // names and Tags used below.
                RefreshDistlistRLForDRV();
                InitTreeViewImg(this.treeViewGroupdata.Nodes);
                this.treeViewGroupdata.Nodes[CurrentModeNodeParent.Name].Expand();
                this.treeViewGroupdata.Nodes[CurrentSelNode.Name].Expand();

                // Only contact moves are forwarded to the parent form, with the old parent, the
                // new parent and the contact.
                if (CurrentMoveNode.Tag is OLContact)
                {
                    parentForm.TreeViewColumnEventCall(Opptype.intrp_move, CurrentModeNodeParent.Tag as OLDistribution, CurrentSelNode.Tag as OLDistribution, CurrentMoveNode.Tag as OLContact);
                }
                // Cleared so a later drop or remove does not reuse the finished move.
                CurrentMoveNode = null;
                CurrentModeNodeParent = null;
            }
        }

        /// <summary>
        /// Opens a new Outlook distribution-list window without blocking; the tree itself is not
        /// changed here, and an ol_add reaching UserCheckViewOLDataEvent adds the node.
        /// </summary>
        private void pictureBoxNew_Click(object sender, EventArgs e)
        {
            Outlook.DistListItem newDist = (Outlook.DistListItem)CMSPlugin.GlobalOutlookApp.CreateItem(Outlook.OlItemType.olDistributionListItem);
            newDist.Display(false);
            newDist = null;
        }

        private void pictureBoxEdit_Click(object sender, EventArgs e)
        {
            if (CurrentSelNode == null)
            {
                return;
            }
            EditConOrDistItem();
        }

        /// <summary>
        /// Opens the Outlook item behind the selected node without blocking. Any exception from the
        /// lookup or from Display is taken to mean the item is gone, and DeleteNotMatchedItem
        /// offers to drop the local record.
        /// </summary>
        private void EditConOrDistItem()
        {
            if (CurrentSelNode.Tag is OLContact)
            {
                OLContact offCon = CurrentSelNode.Tag as OLContact;
                try
                {
                    Outlook.ContactItem outCon = CMSPlugin.olDataService.ReturnContactItemByEntryID(offCon.CEntryID);
                    outCon.Display(false);
                    outCon = null;
                }
                catch
                {
                    DeleteNotMatchedItem(offCon);
                }
            }
            else
            {
                OLDistribution offDist = CurrentSelNode.Tag as OLDistribution;
                try
                {
                    Outlook.DistListItem outDist = CMSPlugin.olDataService.ReturnDistListItemByEntryID(offDist.DistEntryID);
                    outDist.Display(false);
                    outDist = null;
                }
                catch
                {
                    DeleteNotMatchedItem(offDist);
                }
            }
        }

        /// <summary>
        /// The TO menu item is wired to this handler as well.
        /// </summary>
        private void pictureBoxWSend_Click(object sender, EventArgs e)
        {
            WSendtoContact("to");
        }

        /// <summary>
        /// Builds one mail for every checked contact with an address. For TO, a single address is
        /// added as "Name&lt;address&gt;" and each part of a ';'-separated list is added on its
        /// own. For CC and BCC a text such as "Ann(a@x); Ann(b@x); " is built and assigned once
        /// after the loop. Recipients are then resolved and the mail shown without blocking.
        /// </summary>
        private void WSendtoContact(string sendType)
        {
            List<TreeNode> tnCheckedList = ReturnAllCheckedTreeNode();
            Outlook.MailItem xxNewMail = (Outlook.MailItem)CMSPlugin.olDataService.GlobalOutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            string tmpRcp = string.Empty;
            foreach (TreeNode coninfo in tnCheckedList)
            {
                // Contacts without an address are skipped; ReturnAllCheckedTreeNode returns only
                // contact nodes, so the Tag cast is an OLContact.
                if (!string.IsNullOrEmpty((coninfo.Tag as OLContact).CEmail))
                {
                    string[] tmpmailaddres = (coninfo.Tag as OLContact).CEmail.Split(';');
                    // Split on a string without ';' yields one element, so this branch handles a
                    // single address.
                    if (tmpmailaddres.Length <= 1)
                    {
                        switch (sendType)
                        {
                            case "to":
                                xxNewMail.Recipients.Add((coninfo.Tag as OLContact).CName + "<" + (coninfo.Tag as OLContact).CEmail + ">");
                                break;
                            case "cc":
                                tmpRcp = tmpRcp + (coninfo.Tag as OLContact).CName + "(" + (coninfo.Tag as OLContact).CEmail + "); ";
                                break;
                            case "bcc":
                                tmpRcp = tmpRcp + (coninfo.Tag as OLContact).CName + "(" + (coninfo.Tag as OLContact).CEmail + "); ";
                                break;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < tmpmailaddres.Length; i++)
                        {
                            switch (sendType)
                            {
                                case "to":
                                    xxNewMail.Recipients.Add(tmpmailaddres[i]);
                                    break;
                                case "cc":
                                    tmpRcp = tmpRcp + (coninfo.Tag as OLContact).CName + "(" + tmpmailaddres[i] + "); ";
                                    break;
                                case "bcc":
                                    tmpRcp = tmpRcp + (coninfo.Tag as OLContact).CName + "(" + tmpmailaddres[i] + "); ";
                                    break;
                            }
                        }
                    }


                }
            }
            // CC and BCC are set as whole strings; TO recipients were added one by one in the
            // loop.
            if (sendType == "cc")
            {
                xxNewMail.CC = tmpRcp;
            }
            else if (sendType == "bcc")
            {
                xxNewMail.BCC = tmpRcp;
            }
            xxNewMail.Recipients.ResolveAll();
            xxNewMail.Display(false);
            xxNewMail = null;
        }

        /// <summary>
        /// One mail per checked contact, addressed by display name only and resolved by Outlook.
        /// </summary>
        private void PSendtoContact()
        {
            List<TreeNode> tnCheckedList = ReturnAllCheckedTreeNode();
            foreach (TreeNode coninfo in tnCheckedList)
            {
                Outlook.MailItem xxNewMail = (Outlook.MailItem)CMSPlugin.olDataService.GlobalOutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
                xxNewMail.Recipients.Add((coninfo.Tag as OLContact).CName);
                xxNewMail.Recipients.ResolveAll();
                xxNewMail.Display(false);
                xxNewMail = null;
            }
        }

        private void cCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WSendtoContact("cc");
        }

        private void bCCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WSendtoContact("bcc");
        }

        /// <summary>
        /// Collects recipients by the same rules as WSendtoContact's TO case, then fills the HTML
        /// body from a localized string.
        /// </summary>
        private void TellFriendSendtoContact()
        {
            List<TreeNode> tnCheckedList = ReturnAllCheckedTreeNode();
            Outlook.MailItem xNewMail = (Outlook.MailItem)CMSPlugin.olDataService.GlobalOutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            foreach (TreeNode coninfo in tnCheckedList)
            {
                if (!string.IsNullOrEmpty((coninfo.Tag as OLContact).CEmail))
                {
                    string[] tmpmailaddres = (coninfo.Tag as OLContact).CEmail.Split(';');
                    if (tmpmailaddres.Length <= 1)
                    {
                        xNewMail.Recipients.Add((coninfo.Tag as OLContact).CName + "<" + (coninfo.Tag as OLContact).CEmail + ">");
                    }
                    else
                    {
                        for (int i = 0; i < tmpmailaddres.Length; i++)
                        {
                            xNewMail.Recipients.Add(tmpmailaddres[i]);
                        }
                    }
                }
            }
            xNewMail.Recipients.ResolveAll();
            // The body format is set to HTML before the HTML body is assigned.
            xNewMail.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
            xNewMail.HTMLBody = CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_TellFrendContent"];
            xNewMail.Display(false);
            xNewMail = null;
        }

        /// <summary>
        /// Unlinks the selected node from its parent list without deleting the Outlook item. A
        /// top-level node has no parent, so only the failure text is shown. A contact is taken out
        /// of every copy of the parent group in place; a list triggers a full rebuild.
        /// </summary>
        private void pictureBoxRemove_Click(object sender, EventArgs e)
        {
            if (CurrentSelNode == null)
            {
                return;
            }
            if (CurrentSelNode.Parent != null)
            {
                //Start move node
                CurrentMoveNode = CurrentSelNode;
                CurrentModeNodeParent = CurrentSelNode.Parent;
                bool isok = false;
                if (CurrentMoveNode.Tag is OLContact)
                {
                    // The service call decides success; the tree changes only when it returns
                    // true.
                    isok = CMSPlugin.olDataService.RemoveContactObjFromDistListObj(CurrentModeNodeParent.Tag as OLDistribution, (CurrentMoveNode.Tag as OLContact));
                }
                else if (CurrentMoveNode.Tag is OLDistribution)
                {
                    isok = CMSPlugin.olDataService.RemoveDistListFromDistListObj(CurrentModeNodeParent.Tag as OLDistribution, (CurrentMoveNode.Tag as OLDistribution));
                }

                if (isok)
                {
                    if (CurrentMoveNode.Tag is OLContact)
                    {
                        // Tells the parent form first, then removes the contact from top-level and
                        // nested copies of the old parent.
                        parentForm.TreeViewColumnEventCall(Opptype.intrp_del, CurrentModeNodeParent.Tag as OLDistribution, CurrentSelNode.Tag as OLDistribution, CurrentMoveNode.Tag as OLContact);
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                        {
                            if ((dnode.Tag as OLDistribution).DistEntryID == (CurrentModeNodeParent.Tag as OLDistribution).DistEntryID)
                            {
                                for (int i = 0; i < dnode.Nodes.Count; i++)
                                {
                                    if (dnode.Nodes[i].Tag is OLContact)
                                    {
                                        if ((dnode.Nodes[i].Tag as OLContact).CEntryID == (CurrentMoveNode.Tag as OLContact).CEntryID)
                                        {
                                            (dnode.Tag as OLDistribution).ContactMembers.Remove(dnode.Nodes[i].Tag as OLContact);
                                            dnode.Nodes.Remove(dnode.Nodes[i]);
                                        }
                                    }
                                }
                            }
                            IterateRemoveConFromDistEvent(dnode, CurrentModeNodeParent.Tag as OLDistribution, CurrentMoveNode.Tag as OLContact);
                        }
                        parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactRmvOk"],
                                                CurrentMoveNode.Text, CurrentModeNodeParent.Text));
                    }
                    else
                    {
                        // After a list is unlinked the tree is rebuilt and the top-level nodes
                        // named like the current group and the old parent are expanded.
                        RefreshDistlistRLForDRV();
                        InitTreeViewImg(this.treeViewGroupdata.Nodes);
                        this.treeViewGroupdata.Nodes[CurrentGroupNode.Name].Expand();
                        this.treeViewGroupdata.Nodes[CurrentModeNodeParent.Name].Expand();
                        parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistRmvOk"],
                                                CurrentMoveNode.Text, CurrentModeNodeParent.Text));
                    }
                    treeViewGroupdata.Refresh();
                }
            }
            else
            {
                parentForm.SetStatuBarText(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistRmvFailed"]);
            }
        }

        /// <summary>
        /// Deletes the selected item after confirmation, then repaints.
        /// </summary>
        private void pictureBoxDelt_Click(object sender, EventArgs e)
        {
            if (CurrentSelNode == null)
            {
                return;
            }
            DeleteConOrDistItem();
            treeViewGroupdata.Refresh();
        }

        /// <summary>
        /// Asks for confirmation by name, then deletes the Outlook item. For a contact only its
        /// frequency data is dropped here; its tree nodes are not removed in this method. For a
        /// list, every node of it at any depth and its grid row are removed. Any exception,
        /// including a failed lookup, leads to DeleteNotMatchedItem.
        /// </summary>
        private void DeleteConOrDistItem()
        {
            if (CurrentSelNode.Tag is OLContact)
            {
                OLContact offCon = CurrentSelNode.Tag as OLContact;
                try
                {
                    Outlook.ContactItem outCon = CMSPlugin.olDataService.ReturnContactItemByEntryID(offCon.CEntryID);

                    //Double check dialog
                    string dialogTitle = CMSPlugin.localizationService.DialogLang["CMPlusContactDeleteTitle"];
                    string dialogMsgTemp = CMSPlugin.localizationService.DialogLang["CMPlusContactDeleteMsg"];
                    string dialogMsg = string.Format(dialogMsgTemp, offCon.CName);
                    DialogResult dr = MessageBox.Show(dialogMsg, dialogTitle, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        // The Outlook item is deleted before its frequency entry is removed.
                        outCon.Delete();
                        if (CMSPlugin.olDataService.Timeslot1Contactfreq.ContainsKey(offCon.CEntryID))
                        {
                            CMSPlugin.olDataService.RemoveContactFrequencyFromPeriod(offCon.CEntryID);
                            ResetCurFreqcyDictionary();
                        }
                    }
                    outCon = null;
                }
                catch
                {
                    DeleteNotMatchedItem(offCon);
                }
            }
            else
            {
                OLDistribution offDist = CurrentSelNode.Tag as OLDistribution;
                try
                {
                    Outlook.DistListItem outDist = CMSPlugin.olDataService.ReturnDistListItemByEntryID(offDist.DistEntryID);

                    //Double check dialog
                    string dialogTitle = CMSPlugin.localizationService.DialogLang["CMPlusDistDeleteTitle"];
                    string dialogMsgTemp = CMSPlugin.localizationService.DialogLang["CMPlusDistDeleteMsg"];
                    string dialogMsg = string.Format(dialogMsgTemp, offDist.DistName);
                    DialogResult dr = MessageBox.Show(dialogMsg, dialogTitle, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        outDist.Delete();
                        #region GUIOpp
                        // A copy of the list: removing a node from the list walked skips the next one.
                        foreach (TreeNode dnode in treeViewGroupdata.Nodes.Cast<TreeNode>().ToList())
                        {
                            if ((dnode.Tag as OLDistribution).DistEntryID == offDist.DistEntryID)
                            {
                                this.treeViewGroupdata.Nodes.Remove(dnode);
                            }
                            IterateDeleteDist(dnode, offDist.DistEntryID);
                        }
                        #endregion
                        // The grid row goes after the tree nodes.
                        AsyncDatagridviewDeleteDistribution(offDist.DistEntryID);
                    }
                    outDist = null;
                }
                catch
                {
                    DeleteNotMatchedItem(offDist);
                }
            }
        }

        /// <summary>
        /// Offers to drop the local record of an item that Outlook could not supply. On Yes it
        /// deletes the record in the service, removes its grid row and every tree node, and tells
        /// the parent form with intrp_delSource: a contact goes as the fourth argument, a list as
        /// the second.
        /// </summary>
        public void DeleteNotMatchedItem(object Entry)
        {
            string dialogTitle = CMSPlugin.localizationService.DialogLang["CMPlusCannotfindItemTitle"];
            string dialogMsgTemp = CMSPlugin.localizationService.DialogLang["CMPlusCannotfindItemMsg"];
            string dialogMsg;
            if (Entry is OLContact)
            {
                dialogMsg = string.Format(dialogMsgTemp, (Entry as OLContact).CName);
            }
            else
            {
                dialogMsg = string.Format(dialogMsgTemp, (Entry as OLDistribution).DistName);
            }
            DialogResult dr = MessageBox.Show(dialogMsg, dialogTitle, MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                if (Entry is OLContact)
                {
                    CMSPlugin.olDataService.DeleteContactObject((Entry as OLContact).CEntryID);
                    AsyncDatagridviewDeleteContact((Entry as OLContact).CEntryID);
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                    {
                        IterateDeleteCon(dnode, (Entry as OLContact).CEntryID);
                    }
                    parentForm.TreeViewColumnEventCall(Opptype.intrp_delSource, null, null, Entry as OLContact);
                }
                else
                {
                    CMSPlugin.olDataService.DeleteDistlistObject((Entry as OLDistribution).DistEntryID);
                    AsyncDatagridviewDeleteDistribution((Entry as OLDistribution).DistEntryID);
                    // A copy of the list: removing a node from the list walked skips the next one.
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes.Cast<TreeNode>().ToList())
                    {
                        if ((dnode.Tag as OLDistribution).DistEntryID == (Entry as OLDistribution).DistEntryID)
                        {
                            this.treeViewGroupdata.Nodes.Remove(dnode);
                        }
                        IterateDeleteDist(dnode, (Entry as OLDistribution).DistEntryID);
                    }
                    parentForm.TreeViewColumnEventCall(Opptype.intrp_delSource, Entry as OLDistribution, null, null);
                }
            }
        }
        #endregion

        /// <summary>
        /// Dispatches toolbar commands. Show-all clears the active tab's grid and searches with an
        /// empty string, which every name contains, so every item is listed.
        /// </summary>
        public void OpperationFunction(Opptype oppType)
        {
            switch (oppType)
            {
                case Opptype.bar_showall:
                    if (this.krbTabControl1.SelectedTab.Name == "tabPageExContact")
                    {
                        dataGridViewContact.Rows.Clear();
                        ContactSearchResult(string.Empty);
                    }
                    else
                    {
                        dataGridViewSearchGroup.Rows.Clear();
                        DistlistSearchResult(string.Empty);
                    }
                    break;
                case Opptype.bar_edit:
                    // Edit and delete need a selected node.
                    if (CurrentSelNode == null)
                    {
                        return;
                    }
                    EditConOrDistItem();
                    break;
                case Opptype.bar_delete:
                    if (CurrentSelNode == null)
                    {
                        return;
                    }
                    DeleteConOrDistItem();
                    break;
                case Opptype.bar_wsend:
                    WSendtoContact("to");
                    break;
                case Opptype.bar_psend:
                    PSendtoContact();
                    break;
                // These two commands have no action here.
                case Opptype.ttSendtoContact:
                    break;
                case Opptype.tsSendtoContact:
                    break;
                case Opptype.bar_tellfriend:
                    TellFriendSendtoContact();
                    break;
            }
        }

        /// <summary>
        /// Search fills the grid of the active tab after clearing it, since the search methods only
        /// append. The period setting picks the dictionary the bars read and repaints.
        /// </summary>
        public void CallOpperationFunctionParameter(Opptype oppType, string value)
        {
            switch (oppType)
            {
                //Search
                case Opptype.bar_search:
                    if (this.krbTabControl1.SelectedTab.Name == "tabPageExContact")
                    {
                        dataGridViewContact.Rows.Clear();
                        ContactSearchResult(value);
                    }
                    else
                    {
                        dataGridViewSearchGroup.Rows.Clear();
                        DistlistSearchResult(value);
                    }
                    break;
                case Opptype.setting_freqperiod:
                    // The three known strings pick periods 0, 1 and 2 with their dictionaries; any
                    // other value sets curPeriod to 0 without switching the dictionary, and the
                    // next ResetCurFreqcyDictionary call then switches to Timeslot1Contactfreq.
                    switch (value)
                    {
                        case "2 Weeks":
                            curPeriod = 0;
                            curFrequencyDic = CMSPlugin.olDataService.Timeslot1Contactfreq;
                            break;
                        case "1 Month":
                            curPeriod = 1;
                            curFrequencyDic = CMSPlugin.olDataService.Timeslot2Contactfreq;
                            break;
                        case "3 Months":
                            curPeriod = 2;
                            curFrequencyDic = CMSPlugin.olDataService.Timeslot3Contactfreq;
                            break;
                        default:
                            curPeriod = 0;
                            break;
                    }
                    // Repaints so bars and numbers use the newly chosen period.
                    this.treeViewGroupdata.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Removes the two subscriptions made in the constructor.
        /// </summary>
        public void CMSPluginDisposed()
        {
            parentForm.UserCheckViewEvent -= userCheckView_UserCheckViewEvent;
            parentForm.UserCheckViewOLDataEvent -= parentForm_UserCheckViewOLDataEvent;
        }

        /// <summary>
        /// Appends a row for each contact whose lowercased name or address contains the search
        /// value as given, with the contact in the row's Tag for click and drag. The result label
        /// counts all rows, and the grid is sorted by name ascending afterwards.
        /// </summary>
        private void ContactSearchResult(string searchValue)
        {
            allContactItems = CMSPlugin.olDataService.ContactItemEntitiesList;
            int rowIndex;
            foreach (OLContact con in allContactItems)
            {
                if (con.CName.ToLower().Contains(searchValue) || con.CEmail.ToLower().Contains(searchValue))
                {
                    rowIndex = this.dataGridViewContact.Rows.Add();
                    this.dataGridViewContact.Rows[rowIndex].Tag = con;
                    this.dataGridViewContact.Rows[rowIndex].Cells[0].Value = con.CName;
                    this.dataGridViewContact.Rows[rowIndex].Cells[1].Value = con.CEmail;
                }
            }
            labelSearchCount.Text = string.Format(CMSPlugin.localizationService.OtherVisualLang["UserCheckView_SearchResult"], dataGridViewContact.Rows.Count.ToString());
            this.dataGridViewContact.Sort(this.dataGridViewContact.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Matches the lowercased list name against the search value. The second cell shows only
        /// the list's direct ContactMembers count, not the recursive count the tree shows.
        /// </summary>
        private void DistlistSearchResult(string searchValue)
        {
            allGroupItems = CMSPlugin.olDataService.DistlistRLEntitiesList;
            int rowIndex;
            foreach (OLDistribution di in allGroupItems)
            {
                if (di.DistName.ToLower().Contains(searchValue))
                {
                    rowIndex = this.dataGridViewSearchGroup.Rows.Add();
                    this.dataGridViewSearchGroup.Rows[rowIndex].Tag = di;
                    this.dataGridViewSearchGroup.Rows[rowIndex].Cells[0].Value = di.DistName;
                    this.dataGridViewSearchGroup.Rows[rowIndex].Cells[1].Value = string.Format(CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_ContactNumInDist"], di.ContactMembers.Count.ToString());
                }
            }
            labelSearchCount.Text = string.Format(CMSPlugin.localizationService.OtherVisualLang["TreeViewColumns_SearchResult"], dataGridViewSearchGroup.Rows.Count.ToString());
            this.dataGridViewSearchGroup.Sort(this.dataGridViewSearchGroup.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Removes the first contact-grid row whose Tag has the entry ID; the break ends the loop
        /// right after the removal, so enumeration does not go on over the changed Rows collection.
        /// </summary>
        private void AsyncDatagridviewDeleteContact(string delConEntryId)
        {
            if (dataGridViewContact.Rows.Count > 0)
            {
                foreach (DataGridViewRow dgrow in this.dataGridViewContact.Rows)
                {
                    if ((dgrow.Tag as OLContact).CEntryID == delConEntryId)
                    {
                        this.dataGridViewContact.Rows.Remove(dgrow);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same as AsyncDatagridviewDeleteContact for the group grid, matching by the list's entry
        /// ID.
        /// </summary>
        private void AsyncDatagridviewDeleteDistribution(string delDistEntryId)
        {
            if (dataGridViewSearchGroup.Rows.Count > 0)
            {
                foreach (DataGridViewRow dgrow in this.dataGridViewSearchGroup.Rows)
                {
                    if ((dgrow.Tag as OLDistribution).DistEntryID == delDistEntryId)
                    {
                        this.dataGridViewSearchGroup.Rows.Remove(dgrow);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by both grids: each has its add-image column at index 2. Header clicks have row
        /// index -1 and are ignored.
        /// </summary>
        private void dataGridViewContact_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //Click image and select row
            if (e.ColumnIndex == dataGridViewContact.Columns[2].Index && e.RowIndex != -1)
            {
                if ((sender as DataGridView).Rows[e.RowIndex].Tag is OLContact)
                {
                    AddContactFromDGVToTreeView((sender as DataGridView).Rows[e.RowIndex].Tag as OLContact);
                }
                else
                {
                    AddGroupFromDGVToTreeView((sender as DataGridView).Rows[e.RowIndex].Tag as OLDistribution);
                }
            }
        }

        /// <summary>
        /// Adds a grid contact to the current group through the service. On success it adds a node
        /// under every copy of that group, tells the parent form with intrp_add and reports on the
        /// status bar; on failure only the status bar changes.
        /// </summary>
        private void AddContactFromDGVToTreeView(OLContact contact)
        {
            OLContact ol = contact;
            if (CurrentGroupNode != null && ol != null)
            {
                if (CMSPlugin.olDataService.AddContactObjToDistListObj(CurrentGroupNode.Tag as OLDistribution, ol))
                {
                    foreach (TreeNode dnode in treeViewGroupdata.Nodes)
                    {
                        if ((dnode.Tag as OLDistribution).DistEntryID == (CurrentGroupNode.Tag as OLDistribution).DistEntryID)
                        {
                            TreeNode conNode = new TreeNode();
                            conNode.Name = ol.CName;
                            conNode.Text = ol.CName;
                            conNode.Tag = ol;
                            (dnode.Tag as OLDistribution).ContactMembers.Add(ol);
                            dnode.Nodes.Add(conNode);
                            InitTreeViewImg(dnode.Nodes);
                        }
                        IterateAddConToDistEvent(dnode, CurrentGroupNode.Tag as OLDistribution, ol);
                    }
                    parentForm.TreeViewColumnEventCall(Opptype.intrp_add, CurrentGroupNode.Tag as OLDistribution, null, ol);
                    parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactAddOk"],
                        ol.CName, (CurrentGroupNode.Tag as OLDistribution).DistName));
                }
                else
                {
                    parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactAddFailed"],
                        (CurrentGroupNode.Tag as OLDistribution).DistName));
                }
            }
            // Frequency computation is started whether or not the add took place.
            freqcyd.BeginInvoke(contact.CEntryID, asyncb, null);
        }

        /// <summary>
        /// Reads the period's dictionary from the service again, so curFrequencyDic follows a
        /// dictionary the service has replaced. Any curPeriod other than 0, 1 or 2 leaves it
        /// unchanged.
        /// </summary>
        private void ResetCurFreqcyDictionary()
        {
            switch (curPeriod)
            {
                case 0:
                    curFrequencyDic = CMSPlugin.olDataService.Timeslot1Contactfreq;
                    break;
                case 1:
                    curFrequencyDic = CMSPlugin.olDataService.Timeslot2Contactfreq;
                    break;
                case 2:
                    curFrequencyDic = CMSPlugin.olDataService.Timeslot3Contactfreq;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a grid list under the current group through the service; on success the tree is
        /// rebuilt and the top-level node named like the current group is expanded. Nothing happens
        /// when there is no current group or no list.
        /// </summary>
        public void AddGroupFromDGVToTreeView(OLDistribution dist)
        {
            OLDistribution ol = dist;
            if (CurrentGroupNode == null || ol == null) return;
            if (CMSPlugin.olDataService.AddDistListToDistListObj(CurrentGroupNode.Tag as OLDistribution, ol))
            {
                RefreshDistlistRLForDRV();
                InitTreeViewImg(this.treeViewGroupdata.Nodes);
                this.treeViewGroupdata.Nodes[CurrentGroupNode.Name].Expand();
                parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistAddOk"],
                    ol.DistName, (CurrentGroupNode.Tag as OLDistribution).DistName));
            }
            else
            {
                parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistAddFailed"],
                    (CurrentGroupNode.Tag as OLDistribution).DistName));
            }
        }

        /// <summary>
        /// Shared by both grids: a left press on a data row records the row and a drag-threshold
        /// box around the press point.
        /// </summary>
        private void dataGridViewContact_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                DataGridView.HitTestInfo hitTest = (sender as DataGridView).HitTest(e.X, e.Y);
                if (hitTest.RowIndex >= 0)
                {
                    this.dragData = (sender as DataGridView).Rows[hitTest.RowIndex];
                    Size dragSize = SystemInformation.DragSize;
                    this.dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                }
            }

        }

        /// <summary>
        /// Any release ends a pending drag.
        /// </summary>
        private void dataGridViewContact_MouseUp(object sender, MouseEventArgs e)
        {
            dragBoxFromMouseDown = Rectangle.Empty;
            this.dragData = null;
        }

        /// <summary>
        /// Starts a drag only while the left button is held, a row is recorded and the pointer has
        /// left the threshold box. The DataGridViewRow itself is the drag data, which
        /// treeViewGroupdata_DragDrop reads back by type.
        /// </summary>
        private void dataGridViewContact_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                     && (this.dragData != null)
                     && this.dragBoxFromMouseDown != Rectangle.Empty
                     && !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                (sender as DataGridView).DoDragDrop(this.dragData, DragDropEffects.Copy);
            }
        }
    }
}

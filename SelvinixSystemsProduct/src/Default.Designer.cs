using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Selvinix.Systems.Controls;
using Vellaza.Qasa.Controls;
using Vellaza.Qasa.Utilities.CustomControls;

namespace Selvinix.Systems.Product
{
    partial class Default
    {
        // Caption label and input in one of the two columns of the field panel.
        private TControl Field<TControl>(out Label label, string caption, TControl control, int column, int row, int width = 210) where TControl : Control
        {
            int x = 8 + column * 335, y = 8 + row * 25;
            label = new Label { Text = caption, AutoSize = true, Location = new Point(x, y + 3) };
            control.SetBounds(x + 108, y, width, 22);
            panel2.Controls.AddRange(new Control[] { label, control });
            return control;
        }

        // A transaction-book tab: book combo on top, account search below it, the account grid filling the rest.
        private UltraTabPageControl TransactionBookPage(string caption, Panel bookPanel, Label bookLabel, UltraCombo bookCombo, SearchAccountsControl1 search, UltraGrid grid)
        {
            var page = new UltraTabPageControl { Text = caption };
            bookPanel.Dock = DockStyle.Top;
            bookPanel.Height = 28;
            bookLabel.Text = "Transaction Book:";
            bookLabel.SetBounds(4, 7, 100, 16);
            bookCombo.SetBounds(108, 3, 260, 22);
            bookPanel.Controls.AddRange(new Control[] { bookLabel, bookCombo });
            search.Dock = DockStyle.Top;
            grid.Dock = DockStyle.Fill;
            grid.InitializeLayout += ultraGrid2_InitializeLayout;
            grid.InitializeRow += ultraGrid2_InitializeRow;
            page.Controls.AddRange(new Control[] { grid, search, bookPanel });
            ultraTabControl2.TabPages.Add(page);
            return page;
        }

        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };

            // Product list
            toolStrip1 = new ToolStrip();
            toolStripButton1 = new ToolStripButton("All");
            toolStripButton3 = new ToolStripButton("New Item(s)");
            toolStripButton4 = new ToolStripButton("For Approval");
            toolStripButton6 = new ToolStripButton("Approved Item(s)");
            toolStripButton7 = new ToolStripButton("Disapproved Item(s)");
            toolStripButton8 = new ToolStripButton("For Reorder");
            refreshtoolStripButton = new ToolStripButton("Refresh");
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripSeparator1 = new ToolStripSeparator(), toolStripButton3,
                toolStripSeparator3 = new ToolStripSeparator(), toolStripButton4, toolStripSeparator4 = new ToolStripSeparator(), toolStripButton6,
                toolStripSeparator6 = new ToolStripSeparator(), toolStripButton7, toolStripSeparator7 = new ToolStripSeparator(), toolStripButton8, refreshtoolStripButton });
            foreach (var b in new[] { toolStripButton1, toolStripButton3, toolStripButton4, toolStripButton6, toolStripButton7, toolStripButton8 })
                b.Click += filteredButton_Click;
            refreshtoolStripButton.Click += refreshtoolStripButton_Click;

            panel8 = new Panel { Dock = DockStyle.Top, Height = 58 };
            label39 = new Label { Text = "From:", AutoSize = true, Location = new Point(4, 8) };
            dateTimePicker1 = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short, Location = new Point(42, 4), Width = 115 };
            label40 = new Label { Text = "To:", AutoSize = true, Location = new Point(163, 8) };
            dateTimePicker2 = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short, Location = new Point(188, 4), Width = 115 };
            searchbutton = new CustomButton { Text = "Search", Location = new Point(310, 3), Size = new Size(75, 24) };
            button1 = new CustomButton { Text = "Sync", Location = new Point(4, 31), Size = new Size(75, 24) };
            importlinkLabel = new LinkLabel { Text = "Import", AutoSize = true, Location = new Point(90, 36) };
            expandPanelControl1 = new ExpandPanelControl { Location = new Point(355, 30) };
            panel8.Controls.AddRange(new Control[] { label39, dateTimePicker1, label40, dateTimePicker2, searchbutton, button1, importlinkLabel, expandPanelControl1 });
            searchbutton.Click += searchbutton_Click;
            button1.Click += button1_Click;
            importlinkLabel.LinkClicked += importlinkLabel_LinkClicked;
            expandPanelControl1._ExpandPanel += expandPanelControl1__ExpandPanel;

            ultraGrid1 = new UltraGrid { Dock = DockStyle.Fill };
            ultraGrid1.InitializeLayout += ultraGrid1_InitializeLayout;
            ultraGrid1.DoubleClickRow += ultraGrid1_DoubleClickRow;
            ultraGrid1.BeforeRowsDeleted += ultraGrid1_BeforeRowsDeleted;
            splitContainer1.Panel1.Controls.AddRange(new Control[] { ultraGrid1, panel8, toolStrip1 });

            // Product fields: a top bar with the buttons, and the scrollable field panel
            panel1 = new Panel { Dock = DockStyle.Top, Height = 34 };
            collapsePanelControl1 = new CollapsePanelControl { Location = new Point(4, 4) };
            Resetbutton = new CustomButton { Text = "Reset", Location = new Point(40, 4), Size = new Size(75, 26) };
            icrudButton1 = new ICRUDButton { Location = new Point(125, 2) };
            Idlabel = new Label { Name = "Idlabel", Text = "0", Visible = false };
            ApprovedByIdlabel = new Label { Name = "ApprovedByIdlabel", Text = "0", Visible = false };
            DisapprovedByIdlabel = new Label { Name = "DisapprovedByIdlabel", Text = "0", Visible = false };
            panel1.Controls.AddRange(new Control[] { collapsePanelControl1, Resetbutton, icrudButton1, Idlabel, ApprovedByIdlabel, DisapprovedByIdlabel });
            collapsePanelControl1._HidePanel += collapsePanelControl1__HidePanel;
            Resetbutton.Click += ResetButton_Click;
            icrudButton1._SaveRecord += icrudButton1__SaveRecord;
            icrudButton1._CancelTransaction += icrudButton1__CancelTransaction;

            panel2 = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            statuspanel = Field(out label1, "Type:", new Panel(), 0, 0);
            ItemradioButton = new RadioButton { Text = "General", Location = new Point(0, 1), Width = 80 };
            fixedAssetradioButton = new RadioButton { Text = "Fixed Asset", Location = new Point(85, 1), Width = 110 };
            statuspanel.Controls.AddRange(new Control[] { ItemradioButton, fixedAssetradioButton });
            ItemradioButton.CheckedChanged += ItemradioButton_CheckedChanged;
            fixedAssetradioButton.CheckedChanged += ItemradioButton_CheckedChanged;

            CategoryultraCombo = Field(out categorylabel, "Category:", new UltraCombo(), 0, 1);
            label33 = new Label { Text = "*", ForeColor = Color.Red, AutoSize = true, Location = new Point(100, 36) };
            panel2.Controls.Add(label33);
            InventoryCategoryultraCombo = Field(out label5, "Inventory Category:", new UltraCombo(), 0, 2);
            shortNametextBox = Field(out label6, "Short Name:", new TextBox(), 0, 3);
            CodetextBox = Field(out label4, "Code:", new TextBox(), 0, 4);
            NametextBox = Field(out namelabel, "Description:", new TextBox(), 0, 5);
            UnitultraCombo = Field(out label7, "Unit:", new UltraCombo(), 0, 6);
            InventoryultraCombo = Field(out label8, "Inventory Unit:", new UltraCombo(), 0, 7);
            TrackingultraCombo = Field(out label9, "Tracking:", new UltraCombo(), 0, 8);
            LocationultraCombo = Field(out label10, "Location:", new UltraCombo(), 0, 9);
            GroupingultraCombo = Field(out label11, "Grouping:", new UltraCombo(), 0, 10);
            DepartmentultraCombo = Field(out label36, "Department:", new UltraCombo(), 0, 11);
            SupplierultraCombo = Field(out label29, "Supplier:", new UltraCombo(), 0, 12);
            CurrencyultraCombo = Field(out label17, "Currency:", new UltraCombo(), 0, 13);
            AtcCodeultraCombo = Field(out label34, "ATC Code:", new UltraCombo(), 0, 14);

            UnitPricetextBox = Field(out UnitPricelabel, "Unit Price:", new TextBox(), 1, 0);
            UnitCosttextBox = Field(out label23, "Unit Cost:", new TextBox(), 1, 1);
            BeginningQtytextBox = Field(out label24, "Beginning Qty:", new TextBox(), 1, 2);
            OnhandQtytextBox = Field(out label31, "On-hand Qty:", new TextBox { ReadOnly = true }, 1, 3);
            bufferQtytextBox = Field(out label25, "Buffer Qty:", new TextBox(), 1, 4);
            gitQtytextBox = Field(out label26, "GIT Qty:", new TextBox(), 1, 5);
            DiscrepancyRatetextBox = Field(out label13, "Discrepancy Rate:", new TextBox(), 1, 6);
            ReorderLeveltextBox = Field(out label14, "Reorder Level:", new TextBox(), 1, 7);
            PercentagetextBox = Field(out label32, "Percentage:", new TextBox(), 1, 8);
            RemarkstextBox = Field(out label27, "Remarks:", new TextBox(), 1, 9);
            ApprovedBytextBox = Field(out label35, "Approved By:", new TextBox { ReadOnly = true }, 1, 10);
            DisapprovedByNametextBox = Field(out label37, "Disapproved By:", new TextBox { ReadOnly = true }, 1, 11);
            PostcheckBox = new CheckBox { Text = "Post", Location = new Point(343, 308), Width = 80, Enabled = false };
            ApprovedpictureBox = new PictureBox { BackColor = Color.LimeGreen, Cursor = Cursors.Hand, Location = new Point(451, 306), Size = new Size(22, 22) };
            label38 = new Label { Text = "Approve", AutoSize = true, Location = new Point(476, 310) };
            DisapprovedpictureBox = new PictureBox { BackColor = Color.IndianRed, Cursor = Cursors.Hand, Location = new Point(553, 306), Size = new Size(22, 22) };
            label28 = new Label { Text = "Disapprove", AutoSize = true, Location = new Point(578, 310) };

            conversiongroupBox = new GroupBox { Text = "Conversion", Location = new Point(343, 333), Size = new Size(320, 72) };
            ConversioncheckBox = new CheckBox { Text = "Convert", Location = new Point(8, 18), Width = 80 };
            label2 = new Label { Text = "Unit:", AutoSize = true, Location = new Point(100, 21) };
            ConversionultraCombo = new UltraCombo { Location = new Point(140, 18), Width = 172 };
            label3 = new Label { Text = "Operator:", AutoSize = true, Location = new Point(6, 47) };
            OperatorultraCombo = new UltraCombo { Location = new Point(64, 44), Width = 90 };
            label15 = new Label { Text = "Value:", AutoSize = true, Location = new Point(160, 47) };
            ConversionValuetextBox = new TextBox { Location = new Point(202, 44), Width = 110 };
            conversiongroupBox.Controls.AddRange(new Control[] { ConversioncheckBox, label2, ConversionultraCombo, label3, OperatorultraCombo, label15, ConversionValuetextBox });

            ultraTabControl2 = new UltraTabControl { Location = new Point(8, 412), Size = new Size(655, 225) };
            ultraTabPageControl3 = TransactionBookPage("Purchases", TransactionBookpanel = new Panel(), label41 = new Label(), PurchasesTransactionBookultraCombo = new UltraCombo(), searchAccountsControl11 = new SearchAccountsControl1(), ultraGrid2 = new UltraGrid());
            ultraTabPageControl4 = TransactionBookPage("Sales", panel12 = new Panel(), label42 = new Label(), SalesTransactionBookultraCombo = new UltraCombo(), searchAccountsControl12 = new SearchAccountsControl1(), ultraGrid3 = new UltraGrid());
            ultraTabPageControl5 = TransactionBookPage("Cash Disbursement", panel13 = new Panel(), label43 = new Label(), CashDisbursementTransactionBookultraCombo = new UltraCombo(), searchAccountsControl13 = new SearchAccountsControl1(), ultraGrid4 = new UltraGrid());
            ultraTabPageControl6 = TransactionBookPage("Cash Receipts", panel14 = new Panel(), label44 = new Label(), CashReceiptsTransactionBookultraCombo = new UltraCombo(), searchAccountsControl14 = new SearchAccountsControl1(), ultraGrid5 = new UltraGrid());
            panel2.Controls.AddRange(new Control[] { PostcheckBox, ApprovedpictureBox, label38, DisapprovedpictureBox, label28, conversiongroupBox, ultraTabControl2 });
            splitContainer1.Panel2.Controls.AddRange(new Control[] { panel2, panel1 });

            // Field events
            ReorderLeveltextBox.TextChanged += ReorderLeveltextBox_TextChanged;
            ApprovedBytextBox.TextChanged += ApprovedBytextBox_TextChanged;
            shortNametextBox.TextChanged += shortNametextBox_TextChanged;
            UnitultraCombo.ValueChanged += UnitultraCombo_ValueChanged;
            InventoryultraCombo.ValueChanged += UnitultraCombo_ValueChanged;
            GroupingultraCombo.ValueChanged += GroupingultraCombo_ValueChanged;
            CategoryultraCombo.ValueChanged += CategoryultraCombo_ValueChanged;
            CategoryultraCombo.KeyDown += CategoryultraCombo_KeyDown;
            CategoryultraCombo.EditorButtonClick += CategoryultraCombo_EditorButtonClick;
            InventoryCategoryultraCombo.EditorButtonClick += InventoryCategoryultraCombo_EditorButtonClick;
            LocationultraCombo.EditorButtonClick += LocationultraCombo_EditorButtonClick;
            DepartmentultraCombo.EditorButtonClick += DepartmentultraCombo_EditorButtonClick;
            SupplierultraCombo.EditorButtonClick += SupplierultraCombo_EditorButtonClick;
            ApprovedpictureBox.Click += ApprovedpictureBox_Click;
            DisapprovedpictureBox.Click += DisapprovedpictureBox_Click;
            PurchasesTransactionBookultraCombo.Leave += PurchasesTransactionBookultraCombo_Leave;
            SalesTransactionBookultraCombo.Leave += SalesTransactionBookultraCombo_Leave;
            CashDisbursementTransactionBookultraCombo.Leave += CashDisbursementTransactionBookultraCombo_Leave;
            CashReceiptsTransactionBookultraCombo.Leave += CashReceiptsTransactionBookultraCombo_Leave;
            searchAccountsControl11._GetChartOfAccount += searchAccountsControl11__GetChartOfAccount;
            searchAccountsControl11._SearchingChartOfAccount += searchAccountsControl11__SearchingChartOfAccount;
            searchAccountsControl12._GetChartOfAccount += searchAccountsControl12__GetChartOfAccount;
            searchAccountsControl12._SearchingChartOfAccount += searchAccountsControl12__SearchingChartOfAccount;
            searchAccountsControl13._GetChartOfAccount += searchAccountsControl13__GetChartOfAccount;
            searchAccountsControl13._SearchingChartOfAccount += searchAccountsControl13__SearchingChartOfAccount;
            searchAccountsControl14._GetChartOfAccount += searchAccountsControl14__GetChartOfAccount;
            searchAccountsControl14._SearchingChartOfAccount += searchAccountsControl14__SearchingChartOfAccount;
            ultraGrid2.ClickCellButton += ultraGrid2_ClickCellButton;
            ultraGrid3.ClickCellButton += ultraGrid3_ClickCellButton;
            ultraGrid4.ClickCellButton += ultraGrid4_ClickCellButton;
            ultraGrid5.ClickCellButton += ultraGrid5_ClickCellButton;

            Text = "Product";
            ClientSize = new Size(1100, 680);
            Controls.Add(splitContainer1);
            splitContainer1.SplitterDistance = 400;
            Load += Default_Load;
            Activated += Default_Activated;
        }
    }
}

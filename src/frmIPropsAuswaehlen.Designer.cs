namespace IPropertyGrid
{
    partial class frmIPropsAuswählen
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnAbbrechen = new Syncfusion.WinForms.Controls.SfButton();
            btnOK = new Syncfusion.WinForms.Controls.SfButton();
            label1 = new System.Windows.Forms.Label();
            btnIPropNeu = new Syncfusion.WinForms.Controls.SfButton();
            btnLöschen = new Syncfusion.WinForms.Controls.SfButton();
            label2 = new System.Windows.Forms.Label();
            btnHinzu = new Syncfusion.WinForms.Controls.SfButton();
            btnEntfernen = new Syncfusion.WinForms.Controls.SfButton();
            btnNachUnten = new Syncfusion.WinForms.Controls.SfButton();
            btnNachOben = new Syncfusion.WinForms.Controls.SfButton();
            cbMitEingabetasteWeiter = new System.Windows.Forms.CheckBox();
            dataGridView1 = new System.Windows.Forms.DataGridView();
            EigenschaftName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Datentyp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            NurLesen = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Werte = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Fix = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Datei = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Exemplar = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Eindeutig = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IPT = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IAM = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IDWDWG = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            KatFarbe = new System.Windows.Forms.DataGridViewButtonColumn();
            cbAngeforderteEingabenAnzeigen = new System.Windows.Forms.CheckBox();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cbBibliotheksordnerEdit = new System.Windows.Forms.CheckBox();
            panelHeader = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            btnFormMinimize = new Syncfusion.WinForms.Controls.SfButton();
            btnFormClose = new Syncfusion.WinForms.Controls.SfButton();
            labelHeader = new System.Windows.Forms.Label();
            lblCalsaTorLink = new System.Windows.Forms.LinkLabel();
            panelBottom = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            cbResetAppearance = new System.Windows.Forms.CheckBox();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            label3 = new System.Windows.Forms.Label();
            nudMaxExemplare = new System.Windows.Forms.NumericUpDown();
            flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            btnLizenz = new Syncfusion.WinForms.Controls.SfButton();
            btnCheckForUpdates = new Syncfusion.WinForms.Controls.SfButton();
            cbAutoCheckForUpdates = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            label4 = new System.Windows.Forms.Label();
            rbInventorStuckl = new System.Windows.Forms.RadioButton();
            rbCalsaTorStuckl = new System.Windows.Forms.RadioButton();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            lblMasseanzeigeInDerBaugruppe = new System.Windows.Forms.Label();
            rbMasseInBgImmerAus = new System.Windows.Forms.RadioButton();
            rbMasseInBgImmerAn = new System.Windows.Forms.RadioButton();
            rbMasseInBgWieZuvor = new System.Windows.Forms.RadioButton();
            flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            cbMasseberechnungWarnen = new System.Windows.Forms.CheckBox();
            label6 = new System.Windows.Forms.Label();
            nudMasseberechnungWarnenDateien = new System.Windows.Forms.NumericUpDown();
            panel2 = new System.Windows.Forms.Panel();
            panelKonfigNeu = new System.Windows.Forms.Panel();
            btnNeueKonfigÜbernehmen = new Syncfusion.WinForms.Controls.SfButton();
            tbNeueKonfig = new System.Windows.Forms.TextBox();
            lblNeueKonfigAbbruch = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            btnXlsxImport = new Syncfusion.WinForms.Controls.SfButton();
            btnXlsxExport = new Syncfusion.WinForms.Controls.SfButton();
            btnKonfigLösch = new Syncfusion.WinForms.Controls.SfButton();
            btnKonfigHinzu = new Syncfusion.WinForms.Controls.SfButton();
            coboiPropKonfig = new System.Windows.Forms.ComboBox();
            listviewVerfügbare = new System.Windows.Forms.ListView();
            columnHeaderName = new System.Windows.Forms.ColumnHeader();
            columnHeaderTyp = new System.Windows.Forms.ColumnHeader();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            panelHeader.SuspendLayout();
            panelBottom.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudMaxExemplare).BeginInit();
            flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbAutoCheckForUpdates).BeginInit();
            flowLayoutPanel5.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudMasseberechnungWarnenDateien).BeginInit();
            panel2.SuspendLayout();
            panelKonfigNeu.SuspendLayout();
            SuspendLayout();
            // 
            // btnAbbrechen
            // 
            btnAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnAbbrechen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnAbbrechen.Location = new System.Drawing.Point(523, 3);
            btnAbbrechen.Name = "btnAbbrechen";
            btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            btnAbbrechen.TabIndex = 1;
            btnAbbrechen.Text = "Abbrechen";
            btnAbbrechen.UseVisualStyleBackColor = true;
            btnAbbrechen.Click += btnAbbrechen_Click;
            // 
            // btnOK
            // 
            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnOK.Location = new System.Drawing.Point(442, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI Light", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.FromArgb(45, 107, 174);
            label1.Location = new System.Drawing.Point(11, 12);
            label1.Margin = new System.Windows.Forms.Padding(3, 12, 3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(216, 25);
            label1.TabIndex = 3;
            label1.Text = "Verfügbare Eigenschaften";
            // 
            // btnIPropNeu
            // 
            btnIPropNeu.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnIPropNeu.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnIPropNeu.Location = new System.Drawing.Point(93, 296);
            btnIPropNeu.Name = "btnIPropNeu";
            btnIPropNeu.Size = new System.Drawing.Size(240, 23);
            btnIPropNeu.TabIndex = 4;
            btnIPropNeu.Text = "Neue benutzerdef. Eigenschaft";
            btnIPropNeu.UseVisualStyleBackColor = true;
            btnIPropNeu.Click += btnIPropNeu_Click;
            // 
            // btnLöschen
            // 
            btnLöschen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnLöschen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnLöschen.Location = new System.Drawing.Point(12, 296);
            btnLöschen.Name = "btnLöschen";
            btnLöschen.Size = new System.Drawing.Size(75, 23);
            btnLöschen.TabIndex = 5;
            btnLöschen.Text = "Löschen";
            btnLöschen.UseVisualStyleBackColor = true;
            btnLöschen.Click += btnLöschen_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Segoe UI Light", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.FromArgb(45, 107, 174);
            label2.Location = new System.Drawing.Point(485, 12);
            label2.Margin = new System.Windows.Forms.Padding(3, 12, 3, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(244, 25);
            label2.TabIndex = 3;
            label2.Text = "Anzuzeigende Eigenschaften";
            // 
            // btnHinzu
            // 
            btnHinzu.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnHinzu.Location = new System.Drawing.Point(372, 128);
            btnHinzu.Name = "btnHinzu";
            btnHinzu.Size = new System.Drawing.Size(108, 23);
            btnHinzu.TabIndex = 7;
            btnHinzu.Text = "Hinzufügen ->";
            btnHinzu.UseVisualStyleBackColor = true;
            btnHinzu.Click += btnHinzu_Click;
            // 
            // btnEntfernen
            // 
            btnEntfernen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnEntfernen.Location = new System.Drawing.Point(372, 157);
            btnEntfernen.Name = "btnEntfernen";
            btnEntfernen.Size = new System.Drawing.Size(108, 23);
            btnEntfernen.TabIndex = 7;
            btnEntfernen.Text = "<- Entfernen";
            btnEntfernen.UseVisualStyleBackColor = true;
            btnEntfernen.Click += btnEntfernen_Click;
            // 
            // btnNachUnten
            // 
            btnNachUnten.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnNachUnten.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnNachUnten.Location = new System.Drawing.Point(487, 296);
            btnNachUnten.Name = "btnNachUnten";
            btnNachUnten.Size = new System.Drawing.Size(103, 23);
            btnNachUnten.TabIndex = 8;
            btnNachUnten.Text = "Nach unten";
            btnNachUnten.UseVisualStyleBackColor = true;
            btnNachUnten.Click += btnNachUnten_Click;
            // 
            // btnNachOben
            // 
            btnNachOben.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnNachOben.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnNachOben.Location = new System.Drawing.Point(596, 296);
            btnNachOben.Name = "btnNachOben";
            btnNachOben.Size = new System.Drawing.Size(103, 23);
            btnNachOben.TabIndex = 8;
            btnNachOben.Text = "Nach oben";
            btnNachOben.UseVisualStyleBackColor = true;
            btnNachOben.Click += btnNachOben_Click;
            // 
            // cbMitEingabetasteWeiter
            // 
            cbMitEingabetasteWeiter.AutoSize = true;
            cbMitEingabetasteWeiter.ForeColor = System.Drawing.Color.Silver;
            cbMitEingabetasteWeiter.Location = new System.Drawing.Point(391, 95);
            cbMitEingabetasteWeiter.Margin = new System.Windows.Forms.Padding(0);
            cbMitEingabetasteWeiter.Name = "cbMitEingabetasteWeiter";
            cbMitEingabetasteWeiter.Size = new System.Drawing.Size(361, 17);
            cbMitEingabetasteWeiter.TabIndex = 56;
            cbMitEingabetasteWeiter.Text = "Nach Bestätigung mit Eingabetaste in die nächste Zeile springen.";
            cbMitEingabetasteWeiter.UseVisualStyleBackColor = true;
            cbMitEingabetasteWeiter.Visible = false;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { EigenschaftName, Datentyp, NurLesen, Werte, Fix, Datei, Exemplar, Eindeutig, IPT, IAM, IDWDWG, KatFarbe });
            dataGridView1.Location = new System.Drawing.Point(487, 75);
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new System.Drawing.Size(496, 206);
            dataGridView1.TabIndex = 57;
            dataGridView1.CellClick += dataGridView1_CellClick;
            dataGridView1.CellContentDoubleClick += dataGridView1_CellContentDoubleClick;
            dataGridView1.CellPainting += dataGridView1_CellPainting;
            // 
            // EigenschaftName
            // 
            EigenschaftName.HeaderText = "Eigenschaft Name";
            EigenschaftName.Name = "EigenschaftName";
            EigenschaftName.ReadOnly = true;
            EigenschaftName.Width = 180;
            // 
            // Datentyp
            // 
            Datentyp.HeaderText = "Datentyp";
            Datentyp.Name = "Datentyp";
            Datentyp.Width = 70;
            // 
            // NurLesen
            // 
            NurLesen.HeaderText = "NurLesen";
            NurLesen.Name = "NurLesen";
            NurLesen.Width = 60;
            // 
            // Werte
            // 
            Werte.HeaderText = "Werte";
            Werte.Name = "Werte";
            // 
            // Fix
            // 
            Fix.HeaderText = "Fix";
            Fix.Name = "Fix";
            Fix.Width = 35;
            // 
            // Datei
            // 
            Datei.HeaderText = "Datei";
            Datei.Name = "Datei";
            Datei.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            Datei.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            Datei.Width = 60;
            // 
            // Exemplar
            // 
            Exemplar.HeaderText = "Exemplar";
            Exemplar.Name = "Exemplar";
            Exemplar.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            Exemplar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            Exemplar.Width = 60;
            // 
            // Eindeutig
            // 
            Eindeutig.HeaderText = "Eindeutig";
            Eindeutig.Name = "Eindeutig";
            // 
            // IPT
            // 
            IPT.HeaderText = "IPT";
            IPT.Name = "IPT";
            // 
            // IAM
            // 
            IAM.HeaderText = "IAM";
            IAM.Name = "IAM";
            // 
            // IDWDWG
            // 
            IDWDWG.HeaderText = "IDWDWG";
            IDWDWG.Name = "IDWDWG";
            // 
            // KatFarbe
            // 
            KatFarbe.HeaderText = "Kat.";
            KatFarbe.MinimumWidth = 25;
            KatFarbe.Name = "KatFarbe";
            KatFarbe.Width = 25;
            // 
            // cbAngeforderteEingabenAnzeigen
            // 
            cbAngeforderteEingabenAnzeigen.AutoSize = true;
            cbAngeforderteEingabenAnzeigen.Checked = true;
            cbAngeforderteEingabenAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            cbAngeforderteEingabenAnzeigen.Location = new System.Drawing.Point(3, 3);
            cbAngeforderteEingabenAnzeigen.Name = "cbAngeforderteEingabenAnzeigen";
            cbAngeforderteEingabenAnzeigen.Size = new System.Drawing.Size(284, 17);
            cbAngeforderteEingabenAnzeigen.TabIndex = 59;
            cbAngeforderteEingabenAnzeigen.Text = "Bei Zeichnung \"angeforderte Eingaben\" anzeigen ";
            cbAngeforderteEingabenAnzeigen.UseVisualStyleBackColor = true;
            cbAngeforderteEingabenAnzeigen.CheckedChanged += cbAngeforderteEingabenAnzeigen_CheckedChanged;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.HeaderText = "Eigenschaft Name";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 180;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.HeaderText = "Datentyp";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.Width = 70;
            // 
            // cbBibliotheksordnerEdit
            // 
            cbBibliotheksordnerEdit.AutoSize = true;
            cbBibliotheksordnerEdit.Location = new System.Drawing.Point(3, 26);
            cbBibliotheksordnerEdit.Name = "cbBibliotheksordnerEdit";
            cbBibliotheksordnerEdit.Size = new System.Drawing.Size(385, 17);
            cbBibliotheksordnerEdit.TabIndex = 60;
            cbBibliotheksordnerEdit.Text = "iProperties von Dateien in Bibliotheksordnern hinzufügen/bearbeiten";
            cbBibliotheksordnerEdit.UseVisualStyleBackColor = true;
            cbBibliotheksordnerEdit.CheckedChanged += cbBibliotheksordnerEdit_CheckedChanged;
            // 
            // panelHeader
            // 
            panelHeader.BackColor = System.Drawing.SystemColors.Control;
            panelHeader.Controls.Add(label5);
            panelHeader.Controls.Add(btnFormMinimize);
            panelHeader.Controls.Add(btnFormClose);
            panelHeader.Controls.Add(labelHeader);
            panelHeader.Controls.Add(lblCalsaTorLink);
            panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            panelHeader.Location = new System.Drawing.Point(0, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new System.Drawing.Size(998, 69);
            panelHeader.TabIndex = 79;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(13, 43);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(186, 13);
            label5.TabIndex = 3;
            label5.Text = "Properties.Settings.Default.Version";
            // 
            // btnFormMinimize
            // 
            btnFormMinimize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnFormMinimize.FlatAppearance.BorderSize = 0;
            btnFormMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnFormMinimize.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnFormMinimize.Location = new System.Drawing.Point(944, 3);
            btnFormMinimize.Name = "btnFormMinimize";
            btnFormMinimize.Size = new System.Drawing.Size(24, 24);
            btnFormMinimize.TabIndex = 1;
            btnFormMinimize.Text = "―";
            btnFormMinimize.UseVisualStyleBackColor = true;
            // 
            // btnFormClose
            // 
            btnFormClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnFormClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnFormClose.FlatAppearance.BorderSize = 0;
            btnFormClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnFormClose.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnFormClose.Location = new System.Drawing.Point(971, 3);
            btnFormClose.Name = "btnFormClose";
            btnFormClose.Size = new System.Drawing.Size(24, 24);
            btnFormClose.TabIndex = 2;
            btnFormClose.Text = "X";
            btnFormClose.UseVisualStyleBackColor = true;
            // 
            // labelHeader
            // 
            labelHeader.AutoSize = true;
            labelHeader.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            labelHeader.ForeColor = System.Drawing.Color.FromArgb(8, 82, 161);
            labelHeader.Location = new System.Drawing.Point(3, 9);
            labelHeader.Name = "labelHeader";
            labelHeader.Size = new System.Drawing.Size(423, 30);
            labelHeader.TabIndex = 0;
            labelHeader.Text = "iProperty-Browser Eigenschaften auswählen ";
            // 
            // lblCalsaTorLink
            // 
            lblCalsaTorLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblCalsaTorLink.AutoSize = true;
            lblCalsaTorLink.Location = new System.Drawing.Point(816, 43);
            lblCalsaTorLink.Margin = new System.Windows.Forms.Padding(0);
            lblCalsaTorLink.Name = "lblCalsaTorLink";
            lblCalsaTorLink.Size = new System.Drawing.Size(173, 13);
            lblCalsaTorLink.TabIndex = 32;
            lblCalsaTorLink.TabStop = true;
            lblCalsaTorLink.Text = "Hilfe auf www.calsator.example";
            // 
            // panelBottom
            // 
            panelBottom.BackColor = System.Drawing.SystemColors.Control;
            panelBottom.Controls.Add(tableLayoutPanel1);
            panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelBottom.Location = new System.Drawing.Point(0, 402);
            panelBottom.Name = "panelBottom";
            panelBottom.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            panelBottom.Size = new System.Drawing.Size(998, 189);
            panelBottom.TabIndex = 80;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(cbAngeforderteEingabenAnzeigen, 0, 0);
            tableLayoutPanel1.Controls.Add(cbBibliotheksordnerEdit, 0, 1);
            tableLayoutPanel1.Controls.Add(cbResetAppearance, 0, 2);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 1, 5);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel3, 0, 4);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel4, 0, 5);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel5, 1, 0);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 1, 2);
            tableLayoutPanel1.Controls.Add(cbMitEingabetasteWeiter, 1, 3);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel6, 1, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 6);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(998, 183);
            tableLayoutPanel1.TabIndex = 64;
            // 
            // cbResetAppearance
            // 
            cbResetAppearance.AutoSize = true;
            cbResetAppearance.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            cbResetAppearance.Location = new System.Drawing.Point(3, 58);
            cbResetAppearance.Name = "cbResetAppearance";
            cbResetAppearance.Size = new System.Drawing.Size(348, 30);
            cbResetAppearance.TabIndex = 61;
            cbResetAppearance.Text = "Bei Änderung des Materials auch die Darstellung zurücksetzen\r\n(Überschreibungen entfernen).";
            cbResetAppearance.UseVisualStyleBackColor = true;
            cbResetAppearance.CheckedChanged += cbResetAppearance_CheckedChanged;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.Controls.Add(btnAbbrechen);
            flowLayoutPanel2.Controls.Add(btnOK);
            flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new System.Drawing.Point(394, 151);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(601, 29);
            flowLayoutPanel2.TabIndex = 64;
            // 
            // flowLayoutPanel3
            // 
            flowLayoutPanel3.AutoSize = true;
            flowLayoutPanel3.Controls.Add(label3);
            flowLayoutPanel3.Controls.Add(nudMaxExemplare);
            flowLayoutPanel3.Location = new System.Drawing.Point(0, 112);
            flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new System.Drawing.Size(306, 32);
            flowLayoutPanel3.TabIndex = 65;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 3);
            label3.Margin = new System.Windows.Forms.Padding(3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(237, 26);
            label3.TabIndex = 0;
            label3.Text = "Max. Anzahl Exemplare pro B.G. für Vergleich\r\nunterschiedlicher Modellzustand-Werte:";
            // 
            // nudMaxExemplare
            // 
            nudMaxExemplare.Anchor = System.Windows.Forms.AnchorStyles.Left;
            nudMaxExemplare.Location = new System.Drawing.Point(246, 5);
            nudMaxExemplare.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            nudMaxExemplare.Name = "nudMaxExemplare";
            nudMaxExemplare.Size = new System.Drawing.Size(57, 22);
            nudMaxExemplare.TabIndex = 1;
            nudMaxExemplare.Value = new decimal(new int[] { 50, 0, 0, 0 });
            nudMaxExemplare.ValueChanged += nudMaxExemplare_ValueChanged;
            // 
            // flowLayoutPanel4
            // 
            flowLayoutPanel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel4.AutoSize = true;
            flowLayoutPanel4.Controls.Add(btnLizenz);
            flowLayoutPanel4.Controls.Add(btnCheckForUpdates);
            flowLayoutPanel4.Controls.Add(cbAutoCheckForUpdates);
            flowLayoutPanel4.Location = new System.Drawing.Point(3, 147);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new System.Drawing.Size(385, 33);
            flowLayoutPanel4.TabIndex = 66;
            // 
            // btnLizenz
            // 
            btnLizenz.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnLizenz.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnLizenz.ImageSize = new System.Drawing.Size(16, 16);
            btnLizenz.Location = new System.Drawing.Point(3, 5);
            btnLizenz.Name = "btnLizenz";
            btnLizenz.Size = new System.Drawing.Size(32, 28);
            btnLizenz.Style.Image = Properties.Resources.LizenzIcon;
            btnLizenz.TabIndex = 66;
            btnLizenz.UseVisualStyleBackColor = true;
            btnLizenz.Click += btnLizenz_Click;
            // 
            // btnCheckForUpdates
            // 
            btnCheckForUpdates.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnCheckForUpdates.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnCheckForUpdates.ImageSize = new System.Drawing.Size(16, 16);
            btnCheckForUpdates.Location = new System.Drawing.Point(43, 5);
            btnCheckForUpdates.Margin = new System.Windows.Forms.Padding(5, 5, 0, 3);
            btnCheckForUpdates.Name = "btnCheckForUpdates";
            btnCheckForUpdates.Size = new System.Drawing.Size(32, 28);
            btnCheckForUpdates.Style.Image = Properties.Resources.UpdateIcon;
            btnCheckForUpdates.TabIndex = 7;
            toolTip1.SetToolTip(btnCheckForUpdates, "Update?");
            btnCheckForUpdates.UseVisualStyleBackColor = true;
            btnCheckForUpdates.Click += btnCheckForUpdates_Click;
            // 
            // cbAutoCheckForUpdates
            // 
            cbAutoCheckForUpdates.AccessibilityEnabled = true;
            cbAutoCheckForUpdates.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbAutoCheckForUpdates.BeforeTouchSize = new System.Drawing.Size(49, 21);
            cbAutoCheckForUpdates.Location = new System.Drawing.Point(75, 12);
            cbAutoCheckForUpdates.Margin = new System.Windows.Forms.Padding(0, 5, 5, 3);
            cbAutoCheckForUpdates.Name = "cbAutoCheckForUpdates";
            cbAutoCheckForUpdates.Size = new System.Drawing.Size(49, 21);
            cbAutoCheckForUpdates.TabIndex = 8;
            cbAutoCheckForUpdates.Text = "Auto";
            // 
            // flowLayoutPanel5
            // 
            flowLayoutPanel5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel5.AutoSize = true;
            flowLayoutPanel5.Controls.Add(label4);
            flowLayoutPanel5.Controls.Add(rbInventorStuckl);
            flowLayoutPanel5.Controls.Add(rbCalsaTorStuckl);
            flowLayoutPanel5.Location = new System.Drawing.Point(391, 0);
            flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(607, 23);
            flowLayoutPanel5.TabIndex = 67;
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 5);
            label4.Margin = new System.Windows.Forms.Padding(3);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(59, 13);
            label4.TabIndex = 0;
            label4.Text = "Stückliste:";
            // 
            // rbInventorStuckl
            // 
            rbInventorStuckl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            rbInventorStuckl.AutoSize = true;
            rbInventorStuckl.Checked = true;
            rbInventorStuckl.Location = new System.Drawing.Point(68, 3);
            rbInventorStuckl.Name = "rbInventorStuckl";
            rbInventorStuckl.Size = new System.Drawing.Size(68, 17);
            rbInventorStuckl.TabIndex = 1;
            rbInventorStuckl.TabStop = true;
            rbInventorStuckl.Text = "Inventor";
            rbInventorStuckl.UseVisualStyleBackColor = true;
            // 
            // rbCalsaTorStuckl
            // 
            rbCalsaTorStuckl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            rbCalsaTorStuckl.AutoSize = true;
            rbCalsaTorStuckl.Location = new System.Drawing.Point(142, 3);
            rbCalsaTorStuckl.Name = "rbCalsaTorStuckl";
            rbCalsaTorStuckl.Size = new System.Drawing.Size(98, 17);
            rbCalsaTorStuckl.TabIndex = 1;
            rbCalsaTorStuckl.Text = "CalsaTor";
            rbCalsaTorStuckl.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(lblMasseanzeigeInDerBaugruppe);
            flowLayoutPanel1.Controls.Add(rbMasseInBgImmerAus);
            flowLayoutPanel1.Controls.Add(rbMasseInBgImmerAn);
            flowLayoutPanel1.Controls.Add(rbMasseInBgWieZuvor);
            flowLayoutPanel1.Location = new System.Drawing.Point(391, 55);
            flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(607, 40);
            flowLayoutPanel1.TabIndex = 63;
            // 
            // lblMasseanzeigeInDerBaugruppe
            // 
            lblMasseanzeigeInDerBaugruppe.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblMasseanzeigeInDerBaugruppe.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(lblMasseanzeigeInDerBaugruppe, true);
            lblMasseanzeigeInDerBaugruppe.Location = new System.Drawing.Point(3, 5);
            lblMasseanzeigeInDerBaugruppe.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblMasseanzeigeInDerBaugruppe.Name = "lblMasseanzeigeInDerBaugruppe";
            lblMasseanzeigeInDerBaugruppe.Size = new System.Drawing.Size(287, 13);
            lblMasseanzeigeInDerBaugruppe.TabIndex = 62;
            lblMasseanzeigeInDerBaugruppe.Text = "Die Masseanzeige in der Baugruppe ist anfangs immer";
            // 
            // rbMasseInBgImmerAus
            // 
            rbMasseInBgImmerAus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            rbMasseInBgImmerAus.AutoSize = true;
            rbMasseInBgImmerAus.Checked = true;
            rbMasseInBgImmerAus.Location = new System.Drawing.Point(18, 20);
            rbMasseInBgImmerAus.Margin = new System.Windows.Forms.Padding(18, 0, 3, 3);
            rbMasseInBgImmerAus.Name = "rbMasseInBgImmerAus";
            rbMasseInBgImmerAus.Size = new System.Drawing.Size(44, 17);
            rbMasseInBgImmerAus.TabIndex = 63;
            rbMasseInBgImmerAus.TabStop = true;
            rbMasseInBgImmerAus.Text = "Aus";
            rbMasseInBgImmerAus.UseVisualStyleBackColor = true;
            rbMasseInBgImmerAus.CheckedChanged += rbMasseInBgImmerAus_CheckedChanged;
            // 
            // rbMasseInBgImmerAn
            // 
            rbMasseInBgImmerAn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            rbMasseInBgImmerAn.AutoSize = true;
            rbMasseInBgImmerAn.Location = new System.Drawing.Point(68, 20);
            rbMasseInBgImmerAn.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            rbMasseInBgImmerAn.Name = "rbMasseInBgImmerAn";
            rbMasseInBgImmerAn.Size = new System.Drawing.Size(39, 17);
            rbMasseInBgImmerAn.TabIndex = 64;
            rbMasseInBgImmerAn.TabStop = true;
            rbMasseInBgImmerAn.Text = "An";
            rbMasseInBgImmerAn.UseVisualStyleBackColor = true;
            // 
            // rbMasseInBgWieZuvor
            // 
            rbMasseInBgWieZuvor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            rbMasseInBgWieZuvor.AutoSize = true;
            rbMasseInBgWieZuvor.Location = new System.Drawing.Point(113, 20);
            rbMasseInBgWieZuvor.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            rbMasseInBgWieZuvor.Name = "rbMasseInBgWieZuvor";
            rbMasseInBgWieZuvor.Size = new System.Drawing.Size(216, 17);
            rbMasseInBgWieZuvor.TabIndex = 64;
            rbMasseInBgWieZuvor.TabStop = true;
            rbMasseInBgWieZuvor.Text = "wie zuvor (letzten Zustand speichern)";
            rbMasseInBgWieZuvor.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel6
            // 
            flowLayoutPanel6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel6.AutoSize = true;
            flowLayoutPanel6.Controls.Add(cbMasseberechnungWarnen);
            flowLayoutPanel6.Controls.Add(label6);
            flowLayoutPanel6.Controls.Add(nudMasseberechnungWarnenDateien);
            flowLayoutPanel6.Location = new System.Drawing.Point(391, 23);
            flowLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel6.Name = "flowLayoutPanel6";
            flowLayoutPanel6.Size = new System.Drawing.Size(607, 32);
            flowLayoutPanel6.TabIndex = 68;
            flowLayoutPanel6.Visible = false;
            // 
            // cbMasseberechnungWarnen
            // 
            cbMasseberechnungWarnen.AutoSize = true;
            cbMasseberechnungWarnen.Location = new System.Drawing.Point(3, 5);
            cbMasseberechnungWarnen.Margin = new System.Windows.Forms.Padding(3, 5, 2, 3);
            cbMasseberechnungWarnen.Name = "cbMasseberechnungWarnen";
            cbMasseberechnungWarnen.Size = new System.Drawing.Size(15, 14);
            cbMasseberechnungWarnen.TabIndex = 2;
            cbMasseberechnungWarnen.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(20, 3);
            label6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(319, 26);
            label6.TabIndex = 0;
            label6.Text = "Bei Zugriff auf Masseeigenschaften in der Baugruppe eine \r\nWarnung anzeigen, wenn Anzahl der eindeutigen Dateien >";
            // 
            // nudMasseberechnungWarnenDateien
            // 
            nudMasseberechnungWarnenDateien.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            nudMasseberechnungWarnenDateien.Location = new System.Drawing.Point(345, 7);
            nudMasseberechnungWarnenDateien.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            nudMasseberechnungWarnenDateien.Name = "nudMasseberechnungWarnenDateien";
            nudMasseberechnungWarnenDateien.Size = new System.Drawing.Size(59, 22);
            nudMasseberechnungWarnenDateien.TabIndex = 1;
            nudMasseberechnungWarnenDateien.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Window;
            panel2.Controls.Add(panelKonfigNeu);
            panel2.Controls.Add(btnXlsxImport);
            panel2.Controls.Add(btnXlsxExport);
            panel2.Controls.Add(btnKonfigLösch);
            panel2.Controls.Add(btnKonfigHinzu);
            panel2.Controls.Add(coboiPropKonfig);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(listviewVerfügbare);
            panel2.Controls.Add(btnIPropNeu);
            panel2.Controls.Add(dataGridView1);
            panel2.Controls.Add(btnNachOben);
            panel2.Controls.Add(btnLöschen);
            panel2.Controls.Add(btnNachUnten);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(btnEntfernen);
            panel2.Controls.Add(btnHinzu);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 69);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(998, 333);
            panel2.TabIndex = 81;
            // 
            // panelKonfigNeu
            // 
            panelKonfigNeu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelKonfigNeu.Controls.Add(btnNeueKonfigÜbernehmen);
            panelKonfigNeu.Controls.Add(tbNeueKonfig);
            panelKonfigNeu.Controls.Add(lblNeueKonfigAbbruch);
            panelKonfigNeu.Controls.Add(label8);
            panelKonfigNeu.Location = new System.Drawing.Point(490, 72);
            panelKonfigNeu.Name = "panelKonfigNeu";
            panelKonfigNeu.Size = new System.Drawing.Size(258, 73);
            panelKonfigNeu.TabIndex = 61;
            panelKonfigNeu.Tag = "15; 415";
            panelKonfigNeu.Visible = false;
            // 
            // btnNeueKonfigÜbernehmen
            // 
            btnNeueKonfigÜbernehmen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnNeueKonfigÜbernehmen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnNeueKonfigÜbernehmen.ImageSize = new System.Drawing.Size(16, 16);
            btnNeueKonfigÜbernehmen.Location = new System.Drawing.Point(228, 36);
            btnNeueKonfigÜbernehmen.Name = "btnNeueKonfigÜbernehmen";
            btnNeueKonfigÜbernehmen.Size = new System.Drawing.Size(20, 23);
            btnNeueKonfigÜbernehmen.Style.Image = Properties.Resources.UebernehmenIcon;
            btnNeueKonfigÜbernehmen.TabIndex = 3;
            btnNeueKonfigÜbernehmen.UseVisualStyleBackColor = true;
            btnNeueKonfigÜbernehmen.Click += btnNeueKonfigÜbernehmen_Click;
            // 
            // tbNeueKonfig
            // 
            tbNeueKonfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbNeueKonfig.Location = new System.Drawing.Point(11, 37);
            tbNeueKonfig.Name = "tbNeueKonfig";
            tbNeueKonfig.Size = new System.Drawing.Size(211, 22);
            tbNeueKonfig.TabIndex = 2;
            tbNeueKonfig.KeyUp += tbNeueKonfig_KeyUp;
            // 
            // lblNeueKonfigAbbruch
            // 
            lblNeueKonfigAbbruch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblNeueKonfigAbbruch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblNeueKonfigAbbruch.Location = new System.Drawing.Point(233, 4);
            lblNeueKonfigAbbruch.Name = "lblNeueKonfigAbbruch";
            lblNeueKonfigAbbruch.Size = new System.Drawing.Size(20, 16);
            lblNeueKonfigAbbruch.TabIndex = 1;
            lblNeueKonfigAbbruch.Text = "x";
            lblNeueKonfigAbbruch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblNeueKonfigAbbruch.Click += lblNeueKonfigAbbruch_Click;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(8, 4);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(167, 13);
            label8.TabIndex = 0;
            label8.Text = "Name der neuen Konfiguration";
            // 
            // btnXlsxImport
            // 
            btnXlsxImport.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnXlsxImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnXlsxImport.Location = new System.Drawing.Point(773, 46);
            btnXlsxImport.Name = "btnXlsxImport";
            btnXlsxImport.Size = new System.Drawing.Size(23, 23);
            btnXlsxImport.TabIndex = 60;
            toolTip1.SetToolTip(btnXlsxImport, "Konfigurationen aus xlsx importieren");
            btnXlsxImport.UseVisualStyleBackColor = true;
            btnXlsxImport.Visible = false;
            btnXlsxImport.Click += btnXlsxImport_Click;
            // 
            // btnXlsxExport
            // 
            btnXlsxExport.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnXlsxExport.Location = new System.Drawing.Point(747, 46);
            btnXlsxExport.Name = "btnXlsxExport";
            btnXlsxExport.Size = new System.Drawing.Size(23, 23);
            btnXlsxExport.TabIndex = 60;
            toolTip1.SetToolTip(btnXlsxExport, "Alle Konfigurationen in eine xlsx exportieren.");
            btnXlsxExport.UseVisualStyleBackColor = true;
            btnXlsxExport.Visible = false;
            btnXlsxExport.Click += btnXlsxExport_Click;
            // 
            // btnKonfigLösch
            // 
            btnKonfigLösch.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnKonfigLösch.ImageSize = new System.Drawing.Size(16, 16);
            btnKonfigLösch.Location = new System.Drawing.Point(721, 46);
            btnKonfigLösch.Name = "btnKonfigLösch";
            btnKonfigLösch.Size = new System.Drawing.Size(23, 23);
            btnKonfigLösch.Style.Image = Properties.Resources.LoeschenIcon;
            btnKonfigLösch.TabIndex = 60;
            toolTip1.SetToolTip(btnKonfigLösch, "Aktive Konfiguration löschen");
            btnKonfigLösch.UseVisualStyleBackColor = true;
            btnKonfigLösch.Click += btnKonfigLösch_Click;
            // 
            // btnKonfigHinzu
            // 
            btnKonfigHinzu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnKonfigHinzu.ImageSize = new System.Drawing.Size(16, 16);
            btnKonfigHinzu.Location = new System.Drawing.Point(695, 46);
            btnKonfigHinzu.Name = "btnKonfigHinzu";
            btnKonfigHinzu.Size = new System.Drawing.Size(23, 23);
            btnKonfigHinzu.Style.Image = Properties.Resources.HinzuIcon;
            btnKonfigHinzu.TabIndex = 59;
            btnKonfigHinzu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            toolTip1.SetToolTip(btnKonfigHinzu, "Neue Konfiguration erstellen.\r\nDie aktuelle Konfiguration \r\nwird als Vorlage verwendet.");
            btnKonfigHinzu.UseVisualStyleBackColor = true;
            btnKonfigHinzu.Click += btnKonfigHinzu_Click;
            // 
            // coboiPropKonfig
            // 
            coboiPropKonfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            coboiPropKonfig.ForeColor = System.Drawing.SystemColors.WindowText;
            coboiPropKonfig.FormattingEnabled = true;
            coboiPropKonfig.Location = new System.Drawing.Point(487, 48);
            coboiPropKonfig.Name = "coboiPropKonfig";
            coboiPropKonfig.Size = new System.Drawing.Size(202, 21);
            coboiPropKonfig.TabIndex = 58;
            toolTip1.SetToolTip(coboiPropKonfig, "Konfiguration");
            coboiPropKonfig.SelectedIndexChanged += coboiPropKonfig_SelectedIndexChanged;
            // 
            // listviewVerfügbare
            // 
            listviewVerfügbare.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            listviewVerfügbare.BackgroundImageTiled = true;
            listviewVerfügbare.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderName, columnHeaderTyp });
            listviewVerfügbare.FullRowSelect = true;
            listviewVerfügbare.GridLines = true;
            listviewVerfügbare.Location = new System.Drawing.Point(12, 48);
            listviewVerfügbare.MultiSelect = false;
            listviewVerfügbare.Name = "listviewVerfügbare";
            listviewVerfügbare.Size = new System.Drawing.Size(354, 235);
            listviewVerfügbare.Sorting = System.Windows.Forms.SortOrder.Ascending;
            listviewVerfügbare.TabIndex = 0;
            listviewVerfügbare.UseCompatibleStateImageBehavior = false;
            listviewVerfügbare.View = System.Windows.Forms.View.Details;
            listviewVerfügbare.SelectedIndexChanged += listviewVerfügbare_SelectedIndexChanged;
            listviewVerfügbare.DoubleClick += listviewVerfügbare_DoubleClick;
            // 
            // columnHeaderName
            // 
            columnHeaderName.Text = "Eigenschaft - Name";
            columnHeaderName.Width = 209;
            // 
            // columnHeaderTyp
            // 
            columnHeaderTyp.Text = "Datentyp";
            columnHeaderTyp.Width = 87;
            // 
            // frmIPropsAuswählen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = btnAbbrechen;
            ClientSize = new System.Drawing.Size(998, 591);
            Controls.Add(panel2);
            Controls.Add(panelBottom);
            Controls.Add(panelHeader);
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.FromArgb(96, 95, 94);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(856, 507);
            Name = "frmIPropsAuswählen";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = " vom xxxxxxxx)";
            HelpButtonClicked += frmIPropsAuswählen_HelpButtonClicked;
            FormClosing += frmIPropsAuswählen_FormClosing;
            Load += frmIPropsAuswählen_Load;
            HelpRequested += frmIPropsAuswählen_HelpRequested;
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            panelBottom.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudMaxExemplare).EndInit();
            flowLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)cbAutoCheckForUpdates).EndInit();
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel6.ResumeLayout(false);
            flowLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudMasseberechnungWarnenDateien).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panelKonfigNeu.ResumeLayout(false);
            panelKonfigNeu.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listviewVerfügbare;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private Syncfusion.WinForms.Controls.SfButton btnAbbrechen;
        private Syncfusion.WinForms.Controls.SfButton btnOK;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.Controls.SfButton btnIPropNeu;
        private Syncfusion.WinForms.Controls.SfButton btnLöschen;
        private System.Windows.Forms.ColumnHeader columnHeaderTyp;
        private System.Windows.Forms.Label label2;
        private Syncfusion.WinForms.Controls.SfButton btnHinzu;
        private Syncfusion.WinForms.Controls.SfButton btnEntfernen;
        private Syncfusion.WinForms.Controls.SfButton btnNachUnten;
        private Syncfusion.WinForms.Controls.SfButton btnNachOben;
        private System.Windows.Forms.CheckBox cbMitEingabetasteWeiter;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox cbAngeforderteEingabenAnzeigen;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.CheckBox cbBibliotheksordnerEdit;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label label5;
        private Syncfusion.WinForms.Controls.SfButton btnFormMinimize;
        private Syncfusion.WinForms.Controls.SfButton btnFormClose;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.LinkLabel lblCalsaTorLink;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbResetAppearance;
        private System.Windows.Forms.Panel panelKonfigNeu;
        private Syncfusion.WinForms.Controls.SfButton btnNeueKonfigÜbernehmen;
        private System.Windows.Forms.TextBox tbNeueKonfig;
        private System.Windows.Forms.Label lblNeueKonfigAbbruch;
        private System.Windows.Forms.Label label8;
        private Syncfusion.WinForms.Controls.SfButton btnKonfigLösch;
        private Syncfusion.WinForms.Controls.SfButton btnKonfigHinzu;
        private Syncfusion.WinForms.Controls.SfButton btnXlsxExport;
        private Syncfusion.WinForms.Controls.SfButton btnXlsxImport;
        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.ComboBox coboiPropKonfig;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblMasseanzeigeInDerBaugruppe;
        private System.Windows.Forms.RadioButton rbMasseInBgImmerAus;
        private System.Windows.Forms.RadioButton rbMasseInBgImmerAn;
        private System.Windows.Forms.RadioButton rbMasseInBgWieZuvor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudMaxExemplare;
        private Syncfusion.WinForms.Controls.SfButton btnLizenz;
        private Syncfusion.WinForms.Controls.SfButton btnCheckForUpdates;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbAutoCheckForUpdates;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbInventorStuckl;
        private System.Windows.Forms.RadioButton rbCalsaTorStuckl;
        private System.Windows.Forms.DataGridViewTextBoxColumn EigenschaftName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Datentyp;
        private System.Windows.Forms.DataGridViewCheckBoxColumn NurLesen;
        private System.Windows.Forms.DataGridViewTextBoxColumn Werte;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Fix;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Datei;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Exemplar;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Eindeutig;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IPT;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IAM;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IDWDWG;
        private System.Windows.Forms.DataGridViewButtonColumn KatFarbe;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudMasseberechnungWarnenDateien;
        private System.Windows.Forms.CheckBox cbMasseberechnungWarnen;
    }
}

namespace ep_monitor.plotteur
{
    partial class PlotterCourbe
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotterCourbe));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomCentréeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sauvegarderCommeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPerviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.plageXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plageYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plaqueTotaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plageAutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.titreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.curseurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.saveImage = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripNumericUpDownItem1 = new DorviNex.ToolStripNumericUpDownItem();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripNumericUpDownItem2 = new DorviNex.ToolStripNumericUpDownItem();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripNumericUpDownItem3 = new DorviNex.ToolStripNumericUpDownItem();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripNumericUpDownItem4 = new DorviNex.ToolStripNumericUpDownItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.plageAutoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.chart1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.chart1.DataSource = this.chart1.Series;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseEnter += new System.EventHandler(this.chart1_MouseEnter);
            this.chart1.MouseLeave += new System.EventHandler(this.chart1_MouseLeave);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.zoomCentréeToolStripMenuItem,
            this.plageAutoToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.curseurToolStripMenuItem_Click);
            // 
            // zoomCentréeToolStripMenuItem
            // 
            this.zoomCentréeToolStripMenuItem.Name = "zoomCentréeToolStripMenuItem";
            resources.ApplyResources(this.zoomCentréeToolStripMenuItem, "zoomCentréeToolStripMenuItem");
            this.zoomCentréeToolStripMenuItem.Click += new System.EventHandler(this.zoomCentréeToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem,
            this.editToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fichierToolStripMenuItem
            // 
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sauvegarderCommeImageToolStripMenuItem,
            this.toolStripSeparator2,
            this.printToolStripMenuItem,
            this.printPerviewToolStripMenuItem});
            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            resources.ApplyResources(this.fichierToolStripMenuItem, "fichierToolStripMenuItem");
            // 
            // sauvegarderCommeImageToolStripMenuItem
            // 
            this.sauvegarderCommeImageToolStripMenuItem.Name = "sauvegarderCommeImageToolStripMenuItem";
            resources.ApplyResources(this.sauvegarderCommeImageToolStripMenuItem, "sauvegarderCommeImageToolStripMenuItem");
            this.sauvegarderCommeImageToolStripMenuItem.Click += new System.EventHandler(this.sauvegarderCommeImageToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPerviewToolStripMenuItem
            // 
            this.printPerviewToolStripMenuItem.Name = "printPerviewToolStripMenuItem";
            resources.ApplyResources(this.printPerviewToolStripMenuItem, "printPerviewToolStripMenuItem");
            this.printPerviewToolStripMenuItem.Click += new System.EventHandler(this.printPerviewToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copieToolStripMenuItem,
            this.toolStripSeparator1,
            this.plageXToolStripMenuItem,
            this.plageYToolStripMenuItem,
            this.plaqueTotaleToolStripMenuItem,
            this.plageAutoToolStripMenuItem,
            this.toolStripSeparator3,
            this.titreToolStripMenuItem,
            this.curseurToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // copieToolStripMenuItem
            // 
            this.copieToolStripMenuItem.Name = "copieToolStripMenuItem";
            resources.ApplyResources(this.copieToolStripMenuItem, "copieToolStripMenuItem");
            this.copieToolStripMenuItem.Click += new System.EventHandler(this.copieToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // plageXToolStripMenuItem
            // 
            this.plageXToolStripMenuItem.Name = "plageXToolStripMenuItem";
            resources.ApplyResources(this.plageXToolStripMenuItem, "plageXToolStripMenuItem");
            // 
            // plageYToolStripMenuItem
            // 
            this.plageYToolStripMenuItem.Name = "plageYToolStripMenuItem";
            resources.ApplyResources(this.plageYToolStripMenuItem, "plageYToolStripMenuItem");
            // 
            // plaqueTotaleToolStripMenuItem
            // 
            this.plaqueTotaleToolStripMenuItem.Name = "plaqueTotaleToolStripMenuItem";
            resources.ApplyResources(this.plaqueTotaleToolStripMenuItem, "plaqueTotaleToolStripMenuItem");
            this.plaqueTotaleToolStripMenuItem.Click += new System.EventHandler(this.plaqueTotaleToolStripMenuItem_Click);
            // 
            // plageAutoToolStripMenuItem
            // 
            this.plageAutoToolStripMenuItem.Name = "plageAutoToolStripMenuItem";
            resources.ApplyResources(this.plageAutoToolStripMenuItem, "plageAutoToolStripMenuItem");
            this.plageAutoToolStripMenuItem.Click += new System.EventHandler(this.plageAutoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // titreToolStripMenuItem
            // 
            this.titreToolStripMenuItem.Name = "titreToolStripMenuItem";
            resources.ApplyResources(this.titreToolStripMenuItem, "titreToolStripMenuItem");
            // 
            // curseurToolStripMenuItem
            // 
            this.curseurToolStripMenuItem.Name = "curseurToolStripMenuItem";
            resources.ApplyResources(this.curseurToolStripMenuItem, "curseurToolStripMenuItem");
            this.curseurToolStripMenuItem.Click += new System.EventHandler(this.curseurToolStripMenuItem_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // saveImage
            // 
            this.saveImage.DefaultExt = "jpg";
            resources.ApplyResources(this.saveImage, "saveImage");
            this.saveImage.FileOk += new System.ComponentModel.CancelEventHandler(this.saveImage_FileOk);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripNumericUpDownItem1,
            this.toolStripLabel2,
            this.toolStripNumericUpDownItem2,
            this.toolStripLabel3,
            this.toolStripNumericUpDownItem3,
            this.toolStripLabel4,
            this.toolStripNumericUpDownItem4});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripNumericUpDownItem1
            // 
            this.toolStripNumericUpDownItem1.Name = "toolStripNumericUpDownItem1";
            resources.ApplyResources(this.toolStripNumericUpDownItem1, "toolStripNumericUpDownItem1");
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // toolStripNumericUpDownItem2
            // 
            this.toolStripNumericUpDownItem2.Name = "toolStripNumericUpDownItem2";
            resources.ApplyResources(this.toolStripNumericUpDownItem2, "toolStripNumericUpDownItem2");
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            resources.ApplyResources(this.toolStripLabel3, "toolStripLabel3");
            // 
            // toolStripNumericUpDownItem3
            // 
            this.toolStripNumericUpDownItem3.Name = "toolStripNumericUpDownItem3";
            resources.ApplyResources(this.toolStripNumericUpDownItem3, "toolStripNumericUpDownItem3");
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            resources.ApplyResources(this.toolStripLabel4, "toolStripLabel4");
            // 
            // toolStripNumericUpDownItem4
            // 
            this.toolStripNumericUpDownItem4.Name = "toolStripNumericUpDownItem4";
            resources.ApplyResources(this.toolStripNumericUpDownItem4, "toolStripNumericUpDownItem4");
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // plageAutoToolStripMenuItem1
            // 
            this.plageAutoToolStripMenuItem1.Name = "plageAutoToolStripMenuItem1";
            resources.ApplyResources(this.plageAutoToolStripMenuItem1, "plageAutoToolStripMenuItem1");
            this.plageAutoToolStripMenuItem1.Click += new System.EventHandler(this.plageAutoToolStripMenuItem_Click);
            // 
            // PlotterCourbe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PlotterCourbe";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PlotterCourbe_FormClosed);
            this.Resize += new System.EventHandler(this.PlotterCourbe_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.ToolStripMenuItem fichierToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPerviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copieToolStripMenuItem;
         
        private System.Windows.Forms.ToolStripMenuItem sauvegarderCommeImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem plageXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plageYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plageAutoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem titreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plaqueTotaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem curseurToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveImage;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem zoomCentréeToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private DorviNex.ToolStripNumericUpDownItem toolStripNumericUpDownItem1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private DorviNex.ToolStripNumericUpDownItem toolStripNumericUpDownItem2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private DorviNex.ToolStripNumericUpDownItem toolStripNumericUpDownItem3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private DorviNex.ToolStripNumericUpDownItem toolStripNumericUpDownItem4;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem plageAutoToolStripMenuItem1;
    }
}

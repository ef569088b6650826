namespace ProdocStart;

partial class FrmSplash
{
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.progressLabel = new System.Windows.Forms.Label();
        this.progressBar1 = new System.Windows.Forms.ProgressBar();
        this.SuspendLayout();
        // 
        // progressLabel
        // 
        this.progressLabel.Location = new System.Drawing.Point(12, 9);
        this.progressLabel.Name = "progressLabel";
        this.progressLabel.Size = new System.Drawing.Size(410, 23);
        this.progressLabel.TabIndex = 0;
        // 
        // progressBar1
        // 
        this.progressBar1.Location = new System.Drawing.Point(12, 35);
        this.progressBar1.Name = "progressBar1";
        this.progressBar1.Size = new System.Drawing.Size(410, 23);
        this.progressBar1.Step = 1;
        this.progressBar1.TabIndex = 1;
        // 
        // FrmSplash
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(434, 70);
        this.Controls.Add(this.progressBar1);
        this.Controls.Add(this.progressLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "FrmSplash";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "FrmSplash";
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label progressLabel;
    internal System.Windows.Forms.ProgressBar progressBar1;
}

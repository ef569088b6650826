using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProdocStart;

/// <inheritdoc />
/// <summary>
/// Summary description for frmSplash.
/// </summary>
public partial class FrmSplash : Form
{
    /// <summary>
    /// Simple string to store any messages about exceptions during processing</summary>
    public static String Msg;
    /// <inheritdoc />
    /// <summary>
    /// Required designer variable.</summary>
    private readonly Container components = null;
    /// <inheritdoc />
    /// <summary>
    /// Initializes a new instance of the <see cref="T:ProdocStart.FrmSplash" /> class.
    /// </summary>
    public FrmSplash()
    {
        InitializeComponent();
    }
    /// <inheritdoc />
    /// <summary>
    /// Initializes a new instance of the <see cref="T:ProdocStart.FrmSplash" /> class.
    /// </summary>
    public FrmSplash(string formTitle)
    {
        InitializeComponent();
        // Set after InitializeComponent so the caption passed in overrides the designer's title.
        Text = formTitle;
    }
    /// <summary>
    /// Writes text to the progress label during copy operations.
    /// </summary>
    /// <param name="value">The message to print on the progress label.</param>
    public void UpdateStatus(string value)
    {
        // Replaces the whole label text, so any dots added by UpdateProgress are cleared with each
        // new status.
        progressLabel.Text = value;
    }
    /// <summary>
    /// Appends a progress dot to the progress label.
    /// </summary>
    public void UpdateProgress(int value)
    {
        // Each call adds one dot to the current status text, so dots build up until the next
        // UpdateStatus.
        progressLabel.Text = progressLabel.Text + ".";
    }
}

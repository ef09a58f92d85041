namespace AliasEditor{partial class MainForm5
{
private System.ComponentModel.IContainer components=null;

protected override void Dispose(bool disposing)
{
if(disposing&&(components!=null))
{components.Dispose();}
base.Dispose(disposing);}

#region Windows Form Designer generated code
void InitializeComponent()
{
System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(MainForm5));
checkButton=new System.Windows.Forms.Button();
okButton=new System.Windows.Forms.Button();
contentPanel=new System.Windows.Forms.Panel();
numberGroupBox=new System.Windows.Forms.GroupBox();
outputLabel=new System.Windows.Forms.Label();
plarLabel=new System.Windows.Forms.Label();
secondNumberText=new System.Windows.Forms.TextBox();
messageNumberLabel=new System.Windows.Forms.Label();
numberText=new System.Windows.Forms.TextBox();
sourceGroupBox=new System.Windows.Forms.GroupBox();
playButton=new System.Windows.Forms.Button();
sourceFindButton=new System.Windows.Forms.Button();
durationLabel=new System.Windows.Forms.Label();
sourceText=new System.Windows.Forms.TextBox();
contentPanel.SuspendLayout();
numberGroupBox.SuspendLayout();
sourceGroupBox.SuspendLayout();
SuspendLayout();

checkButton.Location=new System.Drawing.Point(179,28);
checkButton.Margin=new System.Windows.Forms.Padding(2,2,2,2);
checkButton.Name="checkButton";
checkButton.Size=new System.Drawing.Size(65,31);
checkButton.TabIndex=0;
checkButton.Text="";
checkButton.UseVisualStyleBackColor=true;

okButton.Anchor=((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right));
okButton.DialogResult=System.Windows.Forms.DialogResult.OK;
okButton.Location=new System.Drawing.Point(429,207);
okButton.Margin=new System.Windows.Forms.Padding(2,2,2,2);
okButton.Name="okButton";
okButton.Size=new System.Drawing.Size(65,31);
okButton.TabIndex=1;
okButton.Text="OK";
okButton.UseVisualStyleBackColor=true;

contentPanel.Controls.Add(numberGroupBox);
contentPanel.Controls.Add(sourceGroupBox);
contentPanel.Controls.Add(okButton);
contentPanel.Dock=System.Windows.Forms.DockStyle.Fill;
contentPanel.Location=new System.Drawing.Point(0,0);
contentPanel.Margin=new System.Windows.Forms.Padding(2,2,2,2);
contentPanel.Name="contentPanel";
contentPanel.Size=new System.Drawing.Size(510,258);
contentPanel.TabIndex=2;

numberGroupBox.Controls.Add(outputLabel);
numberGroupBox.Controls.Add(checkButton);
numberGroupBox.Controls.Add(plarLabel);
numberGroupBox.Controls.Add(secondNumberText);
numberGroupBox.Controls.Add(messageNumberLabel);
numberGroupBox.Controls.Add(numberText);
numberGroupBox.Location=new System.Drawing.Point(13,109);
numberGroupBox.Margin=new System.Windows.Forms.Padding(2,2,2,2);
numberGroupBox.Name="groupBox6";
numberGroupBox.Padding=new System.Windows.Forms.Padding(2,2,2,2);
numberGroupBox.Size=new System.Drawing.Size(481,89);
numberGroupBox.TabIndex=12;
numberGroupBox.TabStop=false;
numberGroupBox.Text="Số thông báo";

outputLabel.AutoSize=true;
outputLabel.Location=new System.Drawing.Point(25,64);
outputLabel.Margin=new System.Windows.Forms.Padding(2,0,2,0);
outputLabel.Name="outputLabel";
outputLabel.Size=new System.Drawing.Size(63,13);
outputLabel.TabIndex=7;
outputLabel.Text="";

plarLabel.AutoSize=true;
plarLabel.Location=new System.Drawing.Point(22,16);
plarLabel.Margin=new System.Windows.Forms.Padding(2,0,2,0);
plarLabel.Name="label7";
plarLabel.Size=new System.Drawing.Size(32,13);
plarLabel.TabIndex=3;
plarLabel.Text="PLAR";

secondNumberText.Location=new System.Drawing.Point(96,36);
secondNumberText.Margin=new System.Windows.Forms.Padding(2,2,2,2);
secondNumberText.MaxLength=5;
secondNumberText.Name="m_numberText";
secondNumberText.Size=new System.Drawing.Size(68,20);
secondNumberText.TabIndex=5;

messageNumberLabel.AutoSize=true;
messageNumberLabel.Location=new System.Drawing.Point(98,16);
messageNumberLabel.Margin=new System.Windows.Forms.Padding(2,0,2,0);
messageNumberLabel.Name="label10";
messageNumberLabel.Size=new System.Drawing.Size(46,13);
messageNumberLabel.TabIndex=6;
messageNumberLabel.Text="Msg No:";

numberText.Location=new System.Drawing.Point(25,36);
numberText.Margin=new System.Windows.Forms.Padding(2,2,2,2);
numberText.MaxLength=5;
numberText.Name="numberText";
numberText.Size=new System.Drawing.Size(52,20);
numberText.TabIndex=4;

sourceGroupBox.Controls.Add(playButton);
sourceGroupBox.Controls.Add(sourceFindButton);
sourceGroupBox.Controls.Add(durationLabel);
sourceGroupBox.Controls.Add(sourceText);
sourceGroupBox.Location=new System.Drawing.Point(13,11);
sourceGroupBox.Margin=new System.Windows.Forms.Padding(2,2,2,2);
sourceGroupBox.Name="groupBox1";
sourceGroupBox.Padding=new System.Windows.Forms.Padding(2,2,2,2);
sourceGroupBox.Size=new System.Drawing.Size(385,83);
sourceGroupBox.TabIndex=11;
sourceGroupBox.TabStop=false;
sourceGroupBox.Text="Âm thanh nguồn";

playButton.Location=new System.Drawing.Point(6,22);
playButton.Margin=new System.Windows.Forms.Padding(2,2,2,2);
playButton.Name="playButton";
playButton.Size=new System.Drawing.Size(64,31);
playButton.TabIndex=2;
playButton.Text="Play...";
playButton.UseVisualStyleBackColor=true;

sourceFindButton.Location=new System.Drawing.Point(303,22);
sourceFindButton.Margin=new System.Windows.Forms.Padding(2,2,2,2);
sourceFindButton.Name="sourceFindButton";
sourceFindButton.Size=new System.Drawing.Size(65,31);
sourceFindButton.TabIndex=9;
sourceFindButton.Text="Tìm...";
sourceFindButton.UseVisualStyleBackColor=true;

durationLabel.AutoSize=true;
durationLabel.Location=new System.Drawing.Point(86,54);
durationLabel.Margin=new System.Windows.Forms.Padding(2,0,2,0);
durationLabel.Name="label3";
durationLabel.Size=new System.Drawing.Size(53,13);
durationLabel.TabIndex=10;
durationLabel.Text=" Thời lượng: ";

sourceText.Enabled=false;
sourceText.Location=new System.Drawing.Point(72,30);
sourceText.Margin=new System.Windows.Forms.Padding(2,2,2,2);
sourceText.Name="m_sourceText";
sourceText.ReadOnly=true;
sourceText.Size=new System.Drawing.Size(224,20);
sourceText.TabIndex=8;
sourceText.TabStop=false;


AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
CancelButton=okButton;
ClientSize=new System.Drawing.Size(510,258);
Controls.Add(contentPanel);
Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
Margin=new System.Windows.Forms.Padding(2,2,2,2);
MinimizeBox=false;
MinimumSize=new System.Drawing.Size(520,290);
Name="AudioCallDialog";
StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
Text="AudioCallDialog";
contentPanel.ResumeLayout(false);numberGroupBox.ResumeLayout(false);numberGroupBox.PerformLayout();sourceGroupBox.ResumeLayout(false);sourceGroupBox.PerformLayout();ResumeLayout(false);}
#endregion


}}

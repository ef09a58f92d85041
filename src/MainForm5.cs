/*
 * Copies a chosen WAV file to a removable drive, under a name built from two numbers. The find
 * button picks the file, checks it through WaveInfoReader and shows its duration. Play plays it,
 * and the check button parses both numbers, scans removable drives for the target folder, then
 * copies the file there. SourcePath and TargetDirectory are shared state: the find button fills
 * SourcePath, the drive scan fills TargetDirectory, and ResetFields clears both with the inputs.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AliasEditor{public partial class MainForm5:Form{internal string SourcePath;internal string TargetDirectory;internal TimeSpan Duration;internal string LastDirectory;
/// <summary>
/// Its members are used only as tab indexes, with values 0 to 5 in declaration order.
/// </summary>
private enum ResultState
{
First,
Second,
Third,
Fourth,
Fifth,
Sixth}

private Button checkButton;
private Button okButton;
private Panel contentPanel;
private GroupBox numberGroupBox;
private Label outputLabel;
private Label plarLabel;
private TextBox secondNumberText;
private Label messageNumberLabel;
private TextBox numberText;
private GroupBox sourceGroupBox;
private Button playButton;
private Button sourceFindButton;
private Label durationLabel;
private TextBox sourceText;

/// <summary>
/// ResetFields runs last, so every field starts empty and SourcePath is never null.
/// </summary>
public MainForm5()
{
InitializeComponent();

checkButton.Click+=checkButton_Click;
checkButton.Text="Kiểm tra";
// These tab indexes replace the ones set in InitializeComponent, so focus moves from the find
// button to the numbers, then OK, then Play.
checkButton.TabIndex=(int)ResultState.Fourth;
secondNumberText.TabIndex=(int)ResultState.Third;
numberText.TabIndex=(int)ResultState.Second;
sourceFindButton.Click+=sourceFindButton_Click;
sourceFindButton.TabIndex=(int)ResultState.First;
playButton.Click+=playButton_Click;
playButton.TabIndex=(int)ResultState.Sixth;
okButton.TabIndex=(int)ResultState.Fifth;
Text="Đặt file âm thanh gọi";
LastDirectory="";
Load+=MainForm5_Load;

Duration=new TimeSpan();
ResetFields();}

/// <summary>
/// On Windows this gives {0}\{1}.wav, so each first number gets its own subfolder: 12 and 345,
/// padded by D5, become 00012\00345.wav.
/// </summary>
internal static readonly string ResultFormat=Path.Combine("{0}","{1}.wav");
void MainForm5_Load(object sender,EventArgs e){sourceFindButton.Select();}

/// <summary>
/// Runs four checks in order, each only if the ones before passed: both numbers parse as uint after
/// trimming, a source file is chosen, a removable drive with a PRTELEX folder is found, and the
/// source file still exists.
/// </summary>
void checkButton_Click(object sender,EventArgs e)
{uint firstNumber,secondNumber;			bool valid=false;string fileName=string.Empty;if(uint.TryParse(numberText.Text.Trim(),out firstNumber))
{if(uint.TryParse(secondNumberText.Text.Trim(),out secondNumber))
{fileName=string.Format(ResultFormat,firstNumber.ToString("D5"),secondNumber.ToString("D5"));
valid=true;}else
{MessageBox.Show("Dữ liệu nhấm số PLAR không chính xác.",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);}
}
else
{MessageBox.Show("Dữ liệu nhập Mã số thông báo không chính xác.",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
}
if(valid)
{if(string.IsNullOrEmpty(SourcePath))
{valid=false;
MessageBox.Show("Bạn chưa chọn file âm thanh gọi.",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);}
}
if(valid)
{if(!FindTelexDrive())
{valid=false;MessageBox.Show("Bạn chưa tìm thấy USB dùng cho máy telex để copy.",
Application.ProductName,
MessageBoxButtons.OK,
MessageBoxIcon.Exclamation);}
}
// If the source file is gone, nothing is shown and no copy happens. An error creating
// TargetDirectory is swallowed, but the later CreateDirectory and Copy run inside the try, so
// their errors are shown.
if(valid)
{if(File.Exists(SourcePath))
{if(!Directory.Exists(TargetDirectory))
{try
{Directory.CreateDirectory(TargetDirectory);}catch(Exception)
{}
}
// The first-number subfolder is made before the copy. Any exception is caught and shown, and
// outputLabel keeps its old text.
string targetPath=Path.Combine(TargetDirectory,fileName);
try
{bool copy=true;
// Answering No skips the copy and leaves outputLabel unchanged.
if(File.Exists(targetPath))
{string question=string.Format("Đường dẫn file đích:\n{0}\nđã tồn tại.\nBạn có muốn ghi đè?",targetPath);
if(DialogResult.No==MessageBox.Show(question,Application.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation))
{copy=false;}
}
// Overwrite is passed as true because an existing target only gets this far after the user chose
// Yes.
if(copy)
{Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
File.Copy(SourcePath,targetPath,true);
outputLabel.Text=string.Format("Đã gửi thành công đế {0}",targetPath);
}
}catch(Exception ex)
{ShowMessage(ex.Message,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);}
}
}
}
void sourceFindButton_Click(object sender,EventArgs e)
{ResetFields();
using(var dialog = new OpenFileDialog()){
dialog.Multiselect=false;dialog.Title="Đặt file .WAV ";
if(!string.IsNullOrEmpty(LastDirectory))
{dialog.InitialDirectory=LastDirectory;
}else if(!string.IsNullOrWhiteSpace(SourcePath))
{dialog.InitialDirectory=SourcePath;}
dialog.Filter="Audio|*.wav";
// SourcePath and LastDirectory are set before the file is checked, so after a rejected file the
// next dialog still opens in that file's folder.
if(dialog.ShowDialog()==DialogResult.OK)
{SourcePath=dialog.FileName;LastDirectory=Path.GetDirectoryName(SourcePath);
if(ValidateWaveFile(SourcePath))
{sourceText.Text=Path.GetFileName(SourcePath);}
else
{MessageBox.Show("Đường dẫn file không hợp lệ.",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);ResetFields();}
}}}
/// <summary>
/// SoundPlayer.Play returns at once while the sound plays. UriFormatException gets a message, and
/// any other exception is dropped.
/// </summary>
void playButton_Click(object sender,EventArgs e)
{if(!string.IsNullOrEmpty(SourcePath))
{if(File.Exists(SourcePath))
{try{var player = new System.Media.SoundPlayer(SourcePath);player.Play();}catch(UriFormatException)
{MessageBox.Show(string.Format("Không thể mở file:\n{0}",SourcePath),Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);}catch(Exception)
{}
}
else
{MessageBox.Show(string.Format("Không thể mở file:\n{0}", SourcePath),Application.ProductName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);return;}
}
else
{MessageBox.Show("Bạn chưa chọn file âm thanh gọi.",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);}
}
/// <summary>
/// Returns true only when the reader reports both a valid RIFF file and a valid format. On any
/// other outcome, including an exception, it logs the reason and returns false.
/// </summary>
bool ValidateWaveFile(string path)
{bool valid=false;WaveInfoReader reader=new WaveInfoReader();
try{reader.TryReadFile(path);
if(reader.IsFileValid)
{if(reader.IsFormatValid)
{valid=true;
Duration=TimeSpan.FromMilliseconds(0);
// Duration is data bytes over average bytes per second: 22050 bytes at 11025 bytes/s gives 2000
// ms. A zero rate leaves the duration at zero.
if(reader.dataAvgBytesPerSecond!=0)
{double milliseconds=(double)(reader.dataLength*1000)/reader.dataAvgBytesPerSecond;
Duration=TimeSpan.FromMilliseconds(milliseconds);
}
// Hours are not shown, so 2000 ms appears as 0:02.000.
durationLabel.Text=string.Format(" Thời lượng:{0}",Duration.ToString("m\\:ss\\.fff"));
}
else
{DailyFileLog.WriteLog(string.Format("File âm thanh không đúng định dạng AudioFormat:{0}\r\nDataLength:{1}\r\ndataAvgBytesPerSecond:{2}\r\nyêu cầu: AudioFormat:1 DataLength in[5500,40000] dataAvgBytesPerSecond in[8500,11500]",reader.dataFormat,reader.dataLength,reader.dataAvgBytesPerSecond),Mode.Error);}
}
else
{DailyFileLog.WriteLog(string.Format("Không tìm thấy tiêu đề RIFF trong file"),Mode.Error);
}
}
catch(Exception ex)
{DailyFileLog.WriteLog(string.Format("Xuất hiện lỗi khi khởi tạo:{0}",ex.Message),Mode.Error);}
return valid;}
/// <summary>
/// Clearing SourcePath makes the check button refuse to copy until a file is picked again.
/// </summary>
void ResetFields()
{durationLabel.Text=" Thời lượng: ";secondNumberText.Text=string.Empty;numberText.Text=string.Empty;sourceText.Text=string.Empty;SourcePath=string.Empty;TargetDirectory=string.Empty;
outputLabel.Text="";}
DialogResult ShowMessage(string text,MessageBoxButtons buttons,MessageBoxIcon icon)
{return MessageBox.Show(this,text,Application.ProductName,buttons,icon);}

void ShowNotice(string text,MessageBoxButtons buttons,MessageBoxIcon icon)
{MessageBox.Show(this,text,Application.ProductName,buttons,icon);}

/// <summary>
/// Scans removable drives in GetDrives order and, in each, the first-level folders. A folder
/// matches when one of its subfolders has PRTELEX anywhere in its upper-cased name. The search
/// stops at the first match, and TargetDirectory is left unchanged if there is none.
/// </summary>
bool FindTelexDrive()
{bool found=false;
foreach(DriveInfo drive in DriveInfo.GetDrives())
{
if(drive.DriveType==DriveType.Removable)
{
// A drive that is not ready throws here. That drive is then skipped, and the search goes on to the
// next removable drive. A first-level folder that cannot be read is skipped alone.
try
{foreach(string directory in Directory.GetDirectories(drive.Name))
{
try{
foreach(string subDirectory in Directory.GetDirectories(directory))
{
if(subDirectory.ToUpper().Contains("PRTELEX"))
{found=true;
break;}}
}catch(UnauthorizedAccessException)
{}
if(found)
{TargetDirectory=Path.Combine(directory,"ADVT","SW");
break;}}
}catch(Exception)
{}
}if(found)
{break;}
}
return found;}}}

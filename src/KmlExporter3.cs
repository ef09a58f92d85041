/*
 * Builds KML documents with SharpKml and writes them as files into a given folder.
 * WriteEmptyDocument and WriteEmptyDocumentIfMissing serialize an empty Document. The first then
 * passes the path to FileSaved, or opens the file when no handler is set. The second leaves an
 * existing file alone unless overwrite is set. WriteDocument has BuildDocument turn each
 * ReportSection into a folder of per-entry folders, each holding one styled placemark, and then
 * serializes the result.
 */
namespace AliasEditor{using System;using System.Collections.Generic;using System.IO;using System.Linq;using System.Text;using SharpKml.Base;using SharpKml.Dom;internal class KmlExporter3{
/// <summary>
/// delegate that handles a string parameter if file open is done outside of RDT-T, this will be called otherwise it defaults to RDT open.
/// </summary>
internal static Action<string> FileSaved;internal void WriteEmptyDocument(string folderPath){try{
// This writer uses DataPathL, while the other two writers use DataPathM.
string filePath = Path.Combine(folderPath,AppConstants.DataPathL);Document document = new Document();
Serializer serializer = new Serializer();
// FileMode.Create replaces any existing file, and the using block closes the stream before the
// path is handed on below.
using (FileStream stream = new FileStream(filePath,FileMode.Create)){
serializer. Serialize(document,stream);}
// When a handler is set, it receives the path and the file is not opened here.
if (FileSaved != null)
{
FileSaved.Invoke(filePath);
}
else
{
WindowHelpers.OpenAndFocus(filePath);
}}
catch (Exception ex){
// Errors are only logged and not rethrown, so the caller gets no sign of failure.
DailyFileLog.WriteLog(string.Format(StringTable.ReadString(55095),ex.Message),Mode.Error);
} }internal void WriteEmptyDocumentIfMissing(string folderPath,bool overwrite = false){try{
string filePath = Path.Combine(folderPath,AppConstants.DataPathM);
// With an existing file and overwrite false, the method returns without touching the file; with
// overwrite true, the file is replaced by an empty document.
if (File.Exists(filePath))
{
if (!overwrite)
{
return;
}
}
Document document = new Document();
Serializer serializer = new Serializer();
using (FileStream stream = new FileStream(filePath,FileMode.Create)){
serializer. Serialize(document,stream);}
}
catch (Exception ex){
DailyFileLog.WriteLog(string.Format(StringTable.ReadString(55095),ex.Message),Mode.Error);
} }internal void WriteDocument(string folderPath,string documentName,List<ReportSection> sections,bool simple = true){try{
string filePath = AppConstants.DataPathM;
var document = BuildDocument(documentName,sections,simple);
if (document != null)
{
Serializer serializer = new Serializer();
using (FileStream stream = new FileStream(Path.Combine(folderPath, filePath), FileMode.Create))
{
serializer.Serialize(document, stream);
}
}
}
catch
{
throw;
} }private Document BuildDocument(string documentName,List<ReportSection> sections,bool simple)
{var document = new Document();
List<Folder> folders = new List<Folder>();
string styleId = string.Empty;
string lastStyleId,firstStyleId,middleStyleId;
// These highlight ids are used only in non-simple mode, in place of the position-based ids.
string lastHighlightStyleId= StyleCatalog.Style11Id;
string firstHighlightStyleId= StyleCatalog.Style30Id;
string middleHighlightStyleId= StyleCatalog.Style24Id;document.Name = documentName;
int styleIndex = 0;
foreach (var section in sections)
{
// The index wraps on the length of group two, and groups one and three are read at the same index,
// so they need at least as many ids. With three ids, the fourth section reuses index 0.
if (styleIndex >= StyleCatalog.StyleIdGroupTwo.Count())
{
styleIndex = 0;
}lastStyleId = StyleCatalog.StyleIdGroupTwo[styleIndex];
firstStyleId = StyleCatalog.StyleIdGroupOne[styleIndex];
middleStyleId = StyleCatalog.StyleIdGroupThree[styleIndex];
var sectionFolder = new Folder();
if (!string.IsNullOrEmpty(section.Type))
{
sectionFolder.Name = string.Format(StringTable.ReadString(259), section.Mode, section.Type);
}
else
{
sectionFolder.Name = string.Format(StringTable.ReadString(274), section.Mode);
}
sectionFolder.Visibility = true;
// isFirst stays true until an entry with valid latitude and longitude has been handled. isLast
// becomes true once the counter reaches count minus one. With three entries, it is set after the
// second entry, so only the third gets the last style. With one entry, it is never set.
int entryCounter= 0;bool isFirst = true,isLast = false; int entryCount = section.Entries.Count(); foreach (var entry in section.Entries)
{
// Entries without both a valid latitude and a valid longitude produce no folder, but they are
// still counted below.
if (entry.Detail.IsLatValid)
{
if (entry.Detail.IsLongValid)
{
var entryFolder = new Folder();
entryFolder.Name = string.Format(StringTable.ReadString(274), entry.Label);
entryFolder.Visibility = true;
var placemarkFolder = new Folder();
placemarkFolder.Name = StringTable.ReadString(156);
Timestamp timestamp = new Timestamp();bool hasTime = false;if (!string.IsNullOrEmpty(entry.Label))
{
// A label that parses as a date and time gives the placemark a timestamp, which is attached only
// in non-simple mode.
DateTime parsedTime;if (DateTime.TryParse(entry.Label.Trim(),out parsedTime))
{
if (parsedTime!=DateTime.MinValue)
{
timestamp. When = parsedTime;hasTime=true;
}
}
}
var placemark = new Placemark();if (string.IsNullOrEmpty(section.Type))
{
placemark.Name = section.Mode;
}
else
{
placemark.Name = section.Type;
}if (entry.Detail.IsAltValid)
{
// Vector takes latitude, then longitude, then altitude.
placemark.Geometry = new Point {Coordinate = new Vector(entry.Detail.Latitude, entry.Detail.Longitude, entry.Detail.Altitude)};
string altitudeText= entry.Detail.Altitude.ToString(StringTable.ReadString(41660)).PadLeft(5, ' ')+ StringTable.ReadString(19677);
}
else
{
placemark.Geometry = new Point {Coordinate = new Vector(entry.Detail.Latitude, entry.Detail.Longitude)};
}placemark.Description = new Description();
string descriptionBody;if (!string.IsNullOrEmpty(section.Type))
{
descriptionBody=string.Format(StringTable.ReadString(55345),section.Mode,section.Type,entry.Label);
}
else
{
descriptionBody=string.Format(StringTable.ReadString(55444),section.Mode,entry.Label);
}foreach (var field in entry.Fields)
{
var fieldLine= string.Format(StringTable.ReadString(55535),field);
descriptionBody+= fieldLine;
}bool highlight= false;styleId = StyleCatalog.Style32Id;
if (entry.Value.Contains(StringTable.ReadString(27740)))
{
highlight=true;
styleId = StyleCatalog.Style30Id;
}if (!simple)
{
if (isFirst)
{
styleId = firstStyleId;
if (highlight){styleId = firstHighlightStyleId;}
}else if (isLast)
{
styleId = lastStyleId;
if (highlight){styleId = lastHighlightStyleId;}
}
else
{
styleId = middleStyleId;
if (highlight){styleId = middleHighlightStyleId;}
} }
// The accumulated text, including one formatted line per field, is placed into the HTML
// description template.
placemark.Description.Text = string.Format(KmlTemplates.DescriptionHtmlTemplate,descriptionBody);if (hasTime && !simple)
{
placemark.Time = timestamp;
}
// The style is referenced by a relative Uri built from the chosen id.
placemark.StyleUrl = new Uri(styleId, UriKind.Relative);placemarkFolder.AddFeature(placemark);
entryFolder.AddFeature(placemarkFolder);
sectionFolder.AddFeature(entryFolder);}
}
entryCounter++;if (entry.Detail.IsLatValid)
{if (entry.Detail.IsLongValid){isFirst = false;}}
if (entryCounter == entryCount -1){isLast = true;} }folders.Add(sectionFolder);
// The styles are added to the document before any folder, and the folders then follow in section
// order.
styleIndex++;} document.AddStyle(StyleCatalog.CreateStyle32(1));document.AddStyle(StyleCatalog.CreateStyle31(1));document.AddStyle(StyleCatalog.CreateStyle30(1));document.AddStyle(StyleCatalog.CreateStyle28(1));document.AddStyle(StyleCatalog.CreateStyle29(1));document.AddStyle(StyleCatalog.CreateStyle34(1));document.AddStyle(StyleCatalog.CreateStyle35(1));document.AddStyle(StyleCatalog.CreateStyle33(1));document.AddStyle(StyleCatalog.CreateStyle07(1));document.AddStyle(StyleCatalog.CreateStyle10(1));document.AddStyle(StyleCatalog.CreateStyle11(1));document.AddStyle(StyleCatalog.CreateStyle12(1));document.AddStyle(StyleCatalog.CreateStyle08(1));document.AddStyle(StyleCatalog.CreateStyle13(1));document.AddStyle(StyleCatalog.CreateStyle14(1));document.AddStyle(StyleCatalog.CreateStyle09(1));document.AddStyle(StyleCatalog.CreateStyle20(0));document.AddStyle(StyleCatalog.CreateStyle23(0));document.AddStyle(StyleCatalog.CreateStyle24(1));document.AddStyle(StyleCatalog.CreateStyle25(0));document.AddStyle(StyleCatalog.CreateStyle21(0));document.AddStyle(StyleCatalog.CreateStyle26(0));document.AddStyle(StyleCatalog.CreateStyle27(0));document.AddStyle(StyleCatalog.CreateStyle22(0));foreach (var folder in folders)
{
document.AddFeature(folder);
}return document;
}
}
}

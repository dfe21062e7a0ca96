/*
 * Gathers thin static wrappers, each making one Windows Forms, networking, text, regex, WMI, file
 * or date call. Most take their arguments as object and cast them to the concrete type first. A
 * wrong type throws InvalidCastException. A null control, request or collection fails with
 * NullReferenceException, while a null string passes the cast and fails only where a member is
 * used on it. The wrappers keep no state of their own, so callers must chain them in the order
 * each API needs, such as configuring a web request, writing its body and closing that stream
 * before reading the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    public partial class FormSearch : Form
    {
        /// <summary>
        /// Forwards to Bootstrap.Bootstrapper.WarmUp with no arguments and blocks the calling
        /// thread until it returns.
        /// </summary>
        static internal void RunStartup()
        {
            Bootstrap.Bootstrapper.WarmUp();
        }
        /// <summary>
        /// The Control cast accepts any control type, so this works for forms, panels and text
        /// boxes alike.
        /// </summary>
        static internal int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }
        static internal int GetTableColumnCount(object table)
        {
            return ((TableLayoutPanel)table).ColumnCount;
        }
        static internal void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }
        static internal object GetTableControls(object table)
        {
            return ((TableLayoutPanel)table).Controls;
        }
        /// <summary>
        /// Expects the TableLayoutControlCollection returned by GetTableControls; column and row
        /// choose the cell the control is placed in.
        /// </summary>
        static internal void AddTableControl(object controls, object control, int column, int row)
        {
            ((TableLayoutControlCollection)controls).Add((Control)control, column, row);
        }
        static internal int GetTableRowCount(object table)
        {
            return ((TableLayoutPanel)table).RowCount;
        }
        /// <summary>
        /// Starting a thread that has already been started throws ThreadStateException, so each
        /// Thread object can be passed here only once.
        /// </summary>
        static internal void StartThread(object thread)
        {
            ((System.Threading.Thread)thread).Start();
        }
        static internal bool ReturnTrue()
        {
            return true;
        }
        static internal bool ReturnFalse()
        {
            return false;
        }
        static internal void SetWebClientProxy(object client, object proxy)
        {
            ((System.Net.WebClient)client).Proxy = (System.Net.IWebProxy)proxy;
        }
        /// <summary>
        /// Blocks until the whole body has arrived and decodes it with the client's Encoding;
        /// network or HTTP errors surface as WebException.
        /// </summary>
        static internal object DownloadPageText(object client, object address)
        {
            return ((System.Net.WebClient)client).DownloadString((string)address);
        }
        /// <summary>
        /// The options decide whether empty pieces survive: "a,,b" split on ',' with
        /// RemoveEmptyEntries gives {"a","b"}, while SplitText gives {"a","","b"}.
        /// </summary>
        static internal object SplitTextWithOptions(object text, object separators, StringSplitOptions options)
        {
            return ((string)text).Split((char[])separators, options);
        }
        static internal object SplitText(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }
        static internal void ClearDictionary(object dictionary)
        {
            ((Dictionary<string, string>)dictionary).Clear();
        }
        /// <summary>
        /// MessageBox.Show is modal, so the caller waits here until the user closes the box.
        /// </summary>
        static internal DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }
        /// <summary>
        /// Sleeping on the UI thread freezes the form for the whole interval, because no window
        /// messages are processed meanwhile.
        /// </summary>
        static internal void SleepThread(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
        /// <summary>
        /// Today carries a time of midnight, so it compares equal to other date-only values; GetNow
        /// keeps the current time of day.
        /// </summary>
        static internal DateTime GetToday()
        {
            return DateTime.Today;
        }
        static internal void SetPickerDate(object picker, DateTime value)
        {
            ((DateTimePicker)picker).Value = value;
        }
        static internal object GetControlText(object control)
        {
            return ((Control)control).Text;
        }
        /// <summary>
        /// string.Concat treats null as empty, so ("a", null, "c") yields "ac" rather than
        /// throwing.
        /// </summary>
        static internal object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }
        /// <summary>
        /// Replaces every ordinal occurrence; an empty oldValue throws ArgumentException, and a
        /// null newValue removes the matches.
        /// </summary>
        static internal object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }
        static internal void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }
        /// <summary>
        /// ShowDialog blocks until the form closes and returns the DialogResult it was closed with.
        /// </summary>
        static internal DialogResult ShowFormDialog(object form)
        {
            return ((Form)form).ShowDialog();
        }
        static internal bool IsCheckBoxChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }
        /// <summary>
        /// The WMI helpers work as a chain: GetInstances, then GetManagementEnumerator, then
        /// MoveEnumeratorNext before each GetEnumeratorCurrent, then property reads, then
        /// DisposeObject on what was created.
        /// </summary>
        static internal object GetManagementInstances(object managementClass)
        {
            return ((System.Management.ManagementClass)managementClass).GetInstances();
        }
        static internal object GetManagementEnumerator(object collection)
        {
            return ((System.Management.ManagementObjectCollection)collection).GetEnumerator();
        }
        static internal object GetEnumeratorCurrent(object enumerator)
        {
            return ((System.Management.ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
        }
        static internal object GetBaseObjectProperties(object managementObject)
        {
            return ((System.Management.ManagementBaseObject)managementObject).Properties;
        }
        static internal object GetPropertyData(object properties, object name)
        {
            return ((System.Management.PropertyDataCollection)properties)[(string)name];
        }
        static internal object GetPropertyValue(object property)
        {
            return ((System.Management.PropertyData)property).Value;
        }
        /// <summary>
        /// Must return true before Current is read; it returns false once the last instance has
        /// been passed.
        /// </summary>
        static internal bool MoveEnumeratorNext(object enumerator)
        {
            return ((System.Management.ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
        }
        static internal void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }
        /// <summary>
        /// Get runs the searcher's query and returns a collection that is walked with the same
        /// enumerator helpers as GetManagementInstances.
        /// </summary>
        static internal object GetSearcherResults(object searcher)
        {
            return ((System.Management.ManagementObjectSearcher)searcher).Get();
        }
        static internal object GetBaseObjectProperty(object managementObject, object name)
        {
            return ((System.Management.ManagementBaseObject)managementObject)[(string)name];
        }
        /// <summary>
        /// Combined with GetEncodedBytes and ToBase64Text this turns text into Base64: "abc"
        /// becomes bytes 61 62 63 and then "YWJj".
        /// </summary>
        static internal object GetUtf8Encoding()
        {
            return System.Text.Encoding.UTF8;
        }
        static internal object GetEncodedBytes(object encoding, object text)
        {
            return ((System.Text.Encoding)encoding).GetBytes((string)text);
        }
        static internal object ToBase64Text(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);
        }
        static internal int GetStringLength(object text)
        {
            return ((string)text).Length;
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException when startIndex plus length passes the end;
        /// ("abcdef", 2, 3) gives "cde".
        /// </summary>
        static internal object GetSubstring(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }
        static internal object ConcatTwoStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        /// <summary>
        /// The length of the returned array depends on the algorithm passed, for example 16 bytes
        /// for MD5 and 32 for SHA256.
        /// </summary>
        static internal object ComputeHashBytes(object algorithm, object buffer)
        {
            return ((System.Security.Cryptography.HashAlgorithm)algorithm).ComputeHash((byte[])buffer);
        }
        static internal char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }
        static internal object TrimText(object text)
        {
            return ((string)text).Trim();
        }
        /// <summary>
        /// String == compares values ordinally and case-sensitively; two nulls count as equal, and
        /// null never equals "".
        /// </summary>
        static internal bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }
        /// <summary>
        /// A PasswordChar of '\0' switches masking off and shows the text normally.
        /// </summary>
        static internal void SetPasswordChar(object textBox, char passwordChar)
        {
            ((TextBox)textBox).PasswordChar = passwordChar;
        }
        /// <summary>
        /// Returns only the first match; when nothing matches, the result has Success false and an
        /// empty Value rather than being null.
        /// </summary>
        static internal object MatchRegex(object regex, object input)
        {
            return ((System.Text.RegularExpressions.Regex)regex).Match((string)input);
        }
        static internal object GetMatchGroups(object match)
        {
            return ((System.Text.RegularExpressions.Match)match).Groups;
        }
        /// <summary>
        /// Index 0 is the whole match and 1 onward are the capture groups; an index past the last
        /// group gives an unsuccessful group with an empty Value instead of throwing.
        /// </summary>
        static internal object GetGroupAt(object groups, int index)
        {
            return ((System.Text.RegularExpressions.GroupCollection)groups)[index];
        }
        static internal object GetCaptureValue(object capture)
        {
            return ((System.Text.RegularExpressions.Capture)capture).Value;
        }
        /// <summary>
        /// Throws FormatException for non-numeric text and OverflowException beyond Int32, so
        /// "3000000000" fails.
        /// </summary>
        static internal int ParseInt(object text)
        {
            return int.Parse((string)text);
        }
        static internal object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }
        /// <summary>
        /// DoEvents runs pending window messages inside this call, so other event handlers can
        /// re-enter the caller's code before it continues.
        /// </summary>
        static internal void ProcessEvents()
        {
            Application.DoEvents();
        }
        /// <summary>
        /// Returns -1 when value is absent, which SubstringFrom would reject; ("abc", "c") gives 2,
        /// and an empty value gives 0.
        /// </summary>
        static internal int IndexOfText(object text, object value)
        {
            return ((string)text).IndexOf((string)value);
        }
        static internal object SubstringFrom(object text, int startIndex)
        {
            return ((string)text).Substring(startIndex);
        }
        /// <summary>
        /// Copies the static data behind the field handle into the array; the array's element type
        /// and length must fit that data or the call throws.
        /// </summary>
        static internal void InitializeArrayFromHandle(object array, System.RuntimeFieldHandle field)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array)array, field);
        }
        static internal int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }
        static internal bool IsRadioButtonChecked(object radioButton)
        {
            return ((RadioButton)radioButton).Checked;
        }
        /// <summary>
        /// Parses with the current culture, so the same text can give a different date or fail on
        /// machines with other regional settings.
        /// </summary>
        static internal DateTime ParseDate(object text)
        {
            return DateTime.Parse((string)text);
        }
        /// <summary>
        /// DateTime comparisons here and in IsDateAfter and IsDateNotAfter look only at ticks and
        /// ignore Kind.
        /// </summary>
        static internal bool AreDatesEqual(DateTime first, DateTime second)
        {
            return first == second;
        }
        static internal void SetLinkVisited(object linkLabel, bool visited)
        {
            ((LinkLabel)linkLabel).LinkVisited = visited;
        }
        static internal object GetClickedLink(object args)
        {
            return ((LinkLabelLinkClickedEventArgs)args).Link;
        }
        /// <summary>
        /// LinkData is whatever object was passed as linkData to AddLink for this link.
        /// </summary>
        static internal object GetLinkData(object link)
        {
            return ((LinkLabel.Link)link).LinkData;
        }
        /// <summary>
        /// Process.Start may return null when no new process is started for the given name.
        /// </summary>
        static internal object StartProcess(object fileName)
        {
            return System.Diagnostics.Process.Start((string)fileName);
        }
        static internal void SetAutoSize(object control, bool autoSize)
        {
            ((Control)control).AutoSize = autoSize;
        }
        /// <summary>
        /// Null elements in the array are treated as empty strings.
        /// </summary>
        static internal object ConcatStringArray(object values)
        {
            return string.Concat((string[])values);
        }
        static internal object GetLinkLabelLinks(object linkLabel)
        {
            return ((LinkLabel)linkLabel).Links;
        }
        /// <summary>
        /// start and length count characters of the label's Text: with Text "see report", Add(4, 6,
        /// data) makes only "report" clickable.
        /// </summary>
        static internal object AddLink(object links, int start, int length, object linkData)
        {
            return ((LinkLabel.LinkCollection)links).Add(start, length, linkData);
        }
        /// <summary>
        /// Each call adds one more subscription, so registering the same handler twice makes it run
        /// twice per click.
        /// </summary>
        static internal void AddLinkClickedHandler(object linkLabel, object handler)
        {
            ((LinkLabel)linkLabel).LinkClicked += (LinkLabelLinkClickedEventHandler)handler;
        }
        static internal object GetControlChildren(object control)
        {
            return ((Control)control).Controls;
        }
        static internal void AddControlChild(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }
        static internal bool IsDateAfter(DateTime first, DateTime second)
        {
            return first > second;
        }
        /// <summary>
        /// The returned collection is filled lazily; GetMatchCount forces the whole input to be
        /// scanned.
        /// </summary>
        static internal object MatchesRegex(object regex, object input)
        {
            return ((System.Text.RegularExpressions.Regex)regex).Matches((string)input);
        }
        /// <summary>
        /// Valid indexes run from 0 to GetMatchCount minus one; others throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        static internal object GetMatchAt(object matches, int index)
        {
            return ((System.Text.RegularExpressions.MatchCollection)matches)[index];
        }
        static internal int GetMatchCount(object matches)
        {
            return ((System.Text.RegularExpressions.MatchCollection)matches).Count;
        }
        /// <summary>
        /// Each element is turned into text with ToString, and null elements add nothing.
        /// </summary>
        static internal object ConcatObjectArray(object values)
        {
            return string.Concat((object[])values);
        }
        /// <summary>
        /// An unknown encoding name throws ArgumentException.
        /// </summary>
        static internal object GetEncodingByName(object name)
        {
            return System.Text.Encoding.GetEncoding((string)name);
        }
        /// <summary>
        /// The URI scheme picks the concrete type; http and https give an HttpWebRequest, which
        /// SetRequestReferer, SetKeepAlive and GetServicePoint need for their casts.
        /// </summary>
        static internal object CreateWebRequest(object address)
        {
            return System.Net.WebRequest.Create((string)address);
        }
        static internal void SetRequestProxy(object request, object proxy)
        {
            ((System.Net.WebRequest)request).Proxy = (System.Net.IWebProxy)proxy;
        }
        /// <summary>
        /// Must be set before GetRequestStream; writing a body on a GET request throws
        /// ProtocolViolationException.
        /// </summary>
        static internal void SetRequestMethod(object request, object method)
        {
            ((System.Net.WebRequest)request).Method = (string)method;
        }
        static internal void SetRequestReferer(object request, object referer)
        {
            ((System.Net.HttpWebRequest)request).Referer = (string)referer;
        }
        /// <summary>
        /// Sending happens here at the latest; an HTTP error status throws WebException instead of
        /// returning a response.
        /// </summary>
        static internal object GetWebResponse(object request)
        {
            return ((System.Net.WebRequest)request).GetResponse();
        }
        static internal object GetResponseStream(object response)
        {
            return ((System.Net.WebResponse)response).GetResponseStream();
        }
        static internal object ReadTextToEnd(object reader)
        {
            return ((System.IO.TextReader)reader).ReadToEnd();
        }
        static internal bool ContainsText(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }
        static internal void SetKeepAlive(object request, bool keepAlive)
        {
            ((System.Net.HttpWebRequest)request).KeepAlive = keepAlive;
        }
        static internal object GetServicePoint(object request)
        {
            return ((System.Net.HttpWebRequest)request).ServicePoint;
        }
        /// <summary>
        /// With Expect100Continue false, a POST body is sent at once instead of waiting for the
        /// server's 100 Continue reply.
        /// </summary>
        static internal void SetExpect100Continue(object servicePoint, bool expect)
        {
            ((System.Net.ServicePoint)servicePoint).Expect100Continue = expect;
        }
        /// <summary>
        /// WebName is the lowercase web name of the encoding, such as "utf-8", suited to a charset
        /// part of a content type.
        /// </summary>
        static internal object GetEncodingWebName(object encoding)
        {
            return ((System.Text.Encoding)encoding).WebName;
        }
        static internal void SetContentType(object request, object contentType)
        {
            ((System.Net.WebRequest)request).ContentType = (string)contentType;
        }
        static internal object ConcatTwoObjects(object first, object second)
        {
            return string.Concat(first, second);
        }
        /// <summary>
        /// The body written here must be finished with CloseStream before GetWebResponse, or the
        /// request is not complete.
        /// </summary>
        static internal object GetRequestStream(object request)
        {
            return ((System.Net.WebRequest)request).GetRequestStream();
        }
        /// <summary>
        /// offset plus count must stay within the buffer, otherwise the write throws
        /// ArgumentException.
        /// </summary>
        static internal void WriteBytes(object stream, object buffer, int offset, int count)
        {
            ((System.IO.Stream)stream).Write((byte[])buffer, offset, count);
        }
        static internal void CloseStream(object stream)
        {
            ((System.IO.Stream)stream).Close();
        }
        static internal DateTime GetPickerDate(object picker)
        {
            return ((DateTimePicker)picker).Value;
        }
        static internal void SetControlEnabled(object control, bool enabled)
        {
            ((Control)control).Enabled = enabled;
        }
        static internal void ClearControls(object controls)
        {
            ((Control.ControlCollection)controls).Clear();
        }
        static internal void ClearHunteeList(object list)
        {
            ((List<HunteeInfo>)list).Clear();
        }
        static internal object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }
        /// <summary>
        /// Spaces become '+' and other unsafe characters become %XX for each of their bytes in the
        /// given encoding, so the same text encodes differently under UTF-8 and under a legacy code
        /// page.
        /// </summary>
        static internal object UrlEncodeText(object text, object encoding)
        {
            return System.Web.HttpUtility.UrlEncode((string)text, (Encoding)encoding);
        }
        /// <summary>
        /// ToUpper uses the current culture, so results can differ between locales for some
        /// letters.
        /// </summary>
        static internal object ToUpperText(object text)
        {
            return ((string)text).ToUpper();
        }
        static internal DialogResult ShowMessageWithTitle(object text, object caption)
        {
            return MessageBox.Show((string)text, (string)caption);
        }
        static internal bool IsDateNotAfter(DateTime first, DateTime second)
        {
            return first <= second;
        }
        /// <summary>
        /// A ControlCollection derives from ArrangedElementCollection, so the Controls of any
        /// control can be counted here.
        /// </summary>
        static internal int GetArrangedCount(object collection)
        {
            return ((System.Windows.Forms.Layout.ArrangedElementCollection)collection).Count;
        }
        /// <summary>
        /// maxValue is exclusive, so (1, 10) yields 1 through 9; minValue above maxValue throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static internal int GetRandomNext(object random, int minValue, int maxValue)
        {
            return ((Random)random).Next(minValue, maxValue);
        }
        static internal bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }
        /// <summary>
        /// CreateText overwrites an existing file and writes UTF-8; the writer holds the file open
        /// until CloseWriter.
        /// </summary>
        static internal object CreateTextWriter(object path)
        {
            return System.IO.File.CreateText((string)path);
        }
        static internal void WriteLineText(object writer, object text)
        {
            ((System.IO.TextWriter)writer).WriteLine((string)text);
        }
        static internal void CloseWriter(object writer)
        {
            ((System.IO.TextWriter)writer).Close();
        }
        static internal void ClearStringList(object list)
        {
            ((List<string>)list).Clear();
        }
        /// <summary>
        /// Returns null once the reader is at the end, which is how a read loop knows to stop.
        /// </summary>
        static internal object ReadLineText(object reader)
        {
            return ((System.IO.TextReader)reader).ReadLine();
        }
        /// <summary>
        /// Accepts "true" or "false" in any letter case with surrounding whitespace; anything else
        /// throws FormatException.
        /// </summary>
        static internal bool ParseBool(object text)
        {
            return bool.Parse((string)text);
        }
        static internal void SetRadioChecked(object radioButton, bool isChecked)
        {
            ((RadioButton)radioButton).Checked = isChecked;
        }
        static internal void SetCheckBoxChecked(object checkBox, bool isChecked)
        {
            ((CheckBox)checkBox).Checked = isChecked;
        }
        static internal int GetTextBoxCount(object list)
        {
            return ((List<TextBox>)list).Count;
        }
        /// <summary>
        /// Now is local time including the time of day, unlike GetToday.
        /// </summary>
        static internal DateTime GetNow()
        {
            return DateTime.Now;
        }
    }
}

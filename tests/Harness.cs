// Test helpers: each test gets a fresh working folder (the program's file names are relative)
// and a FormSearch whose private members are reached by reflection. A background thread closes
// every dialog the program shows, on any thread, and records its text; web requests go to a
// closed port of this machine unless a test points them at its own listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using 上市公司公告搜索;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class FormTest : IDisposable
{
    static readonly List<string> shown = new List<string>();
    static readonly HashSet<Form> handled = new HashSet<Form>();
    protected static readonly int ClosedPort;

    static FormTest()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        ClosedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new Thread(CloseDialogs) { IsBackground = true }.Start();
    }

    static void CloseDialogs()
    {
        FieldInfo textField = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        while (true)
        {
            Thread.Sleep(20);
            Form[] forms;
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { continue; }
            foreach (Form form in forms)
            {
                if (form is FormSearch || !form.IsHandleCreated || !form.Visible || handled.Contains(form))
                    continue;
                handled.Add(form);
                string text = textField.DeclaringType.IsInstanceOfType(form) ? (string)textField.GetValue(form) : form.GetType().Name;
                lock (shown) shown.Add(text);
                Form f = form;
                f.BeginInvoke((MethodInvoker)delegate
                {
                    if (f.AcceptButton != null) f.AcceptButton.PerformClick(); else f.Close();
                });
            }
        }
    }

    protected static string[] Shown()
    {
        lock (shown) return shown.ToArray();
    }

    protected readonly string Folder;
    readonly string oldFolder = Environment.CurrentDirectory;
    protected readonly FormSearch Form;

    protected FormTest()
    {
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ClosedPort);
        Folder = Path.Combine(Path.GetTempPath(), "formtest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Environment.CurrentDirectory = Folder;
        lock (shown) shown.Clear();
        Form = new FormSearch();
        // The background load fails and shows its message on its own thread; the test goes on
        // once that message is closed, so that one thread at a time shows dialogs.
        for (int i = 0; i < 300 && !Get<bool>("dataLoaded"); i++) Thread.Sleep(100);
    }

    public void Dispose()
    {
        Form.Dispose();
        Environment.CurrentDirectory = oldFolder;
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    protected T Get<T>(string field)
    {
        return (T)typeof(FormSearch).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
    }

    protected void Set(string field, object value)
    {
        typeof(FormSearch).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
    }

    // Calls a private method of the form, picked by name and argument count; the method's own
    // exception is rethrown as it is.
    protected object Call(string method, params object[] args)
    {
        MethodInfo info = typeof(FormSearch).GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)
            .Single(m => m.Name == method && m.GetParameters().Length == args.Length);
        try { return info.Invoke(info.IsStatic ? null : Form, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    protected void Click(string handler)
    {
        Call(handler, this, EventArgs.Empty);
    }
}

// A web proxy on this machine that answers every request with a page holding no items, and
// records each request's method, address and body.
public sealed class PageServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly List<string> requests = new List<string>();

    public PageServer()
    {
        listener.Start();
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string[] Requests
    {
        get { lock (requests) return requests.ToArray(); }
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (SocketException) { return; }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string line = reader.ReadLine(), header;
                int length = 0;
                while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(header.Substring(15).Trim());
                char[] body = new char[length];
                for (int read = 0; read < length; ) read += reader.Read(body, read, length - read);
                lock (requests) requests.Add(line + " " + new string(body));
                byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 26\r\nConnection: close\r\n\r\n<html><body></body></html>");
                stream.Write(answer, 0, answer.Length);
            }
        }
    }

    // The method and the day of each request, such as "GET 2017-03-01".
    public string[] Days()
    {
        return Requests.Select(r => r.Split(' ')[0] + " " + System.Text.RegularExpressions.Regex.Match(r, @"startdate=([\d-]+)").Groups[1].Value).ToArray();
    }

    public void Dispose()
    {
        listener.Stop();
    }
}

namespace DorreZo
{
    /// <summary>
    /// One window found by EnumWindows: its depth, parent entry, class, captions, path and handle.
    /// </summary>
    public class Window
    {
        public int level;
        public int parent_id;
        public string class_name;
        public string text;
        public string internal_text;
        public string path;
        public System.IntPtr hwnd;
    }
}

using System;
using System.Collections;
using System.Text;

namespace DorreZo
{
	/// <summary>
	/// This class lists all the open windows and all the child windows of parent window..
	/// It also stores the caption of each of these windows..
	/// </summary>
	public class EnumWindows
	{
		public  ArrayList Windows = new ArrayList();

		public EnumWindows(bool print_to_log)
		{
            Windows.Clear();
            // Fills Windows depth-first, so a window's children follow it in the list. Each
            // entry's parent_id indexes its parent in Windows.
            Win32.Functions.EnumWindows(new Win32.Functions.EnumProc(enum_window_call_back), 0);
		}
		/// <summary>
		/// This is the callback method that we give to the operating system so that it  can call this for each window that got encountered.
		/// This explores the child windows too..
		/// We store the caption of each window and all its children windows..
		/// </summary>
		private  bool enum_window_call_back(IntPtr hwnd, int lValue)
		{	
			Window w = new Window();
			w.level=0;
			w.parent_id=-1;
			
			// One buffer is reused for class name, caption and internal caption; each call
			// overwrites the previous contents.
			StringBuilder sb = new StringBuilder (255);
			Win32.Functions.GetClassName(hwnd,sb,255);
			w.class_name=sb.ToString();
			
			Win32.Functions.GetWindowText(hwnd, sb, 255);
			w.text=sb.ToString();
			
			Win32.Functions.InternalGetWindowText(hwnd, sb, 255);
			w.internal_text=sb.ToString();
			
			// Path is the chain of captions from the top-level window down, e.g. "[Main][OK]" for
			// a child captioned OK.
			w.path="[" + w.text + "]";
			w.hwnd=hwnd;
			Windows.Add(w);
			
			// Passes the index of the entry just added, so child callbacks find their parent's
			// level and path by index. This holds only while entries are appended and never
			// removed during enumeration.
			Win32.Functions.EnumChildWindows(hwnd,new Win32.Functions.EnumProc(enum_child_window_call_back),Windows.Count-1);
            return true;
		}
		/// <summary>
		/// Recursively looks for child windows.
		/// </summary>
		private  bool enum_child_window_call_back(IntPtr hwnd,int parent_id)
		{
			// EnumChildWindows visits every descendant, and the recursion below lists the deeper
			// ones under their own parent, so only direct children are listed here.
			if (Win32.Functions.GetParent(hwnd) != ((Window) Windows[parent_id]).hwnd) return true;
			Window w = new Window();
			w.level=((Window) Windows[parent_id]).level + 1;
			w.parent_id=parent_id;
			StringBuilder sb=new StringBuilder (255);
			Win32.Functions.GetClassName(hwnd,sb,255);
			w.class_name=sb.ToString();
			Win32.Functions.GetWindowText(hwnd,sb,255);
			w.text=sb.ToString();
			Win32.Functions.InternalGetWindowText(hwnd,sb,255);
			w.internal_text=sb.ToString();
			w.path=((Window) Windows[parent_id]).path + "[" + w.text + "]";
			w.hwnd=hwnd;
			Windows.Add(w);
			Win32.Functions.EnumChildWindows(hwnd,new Win32.Functions.EnumProc(enum_child_window_call_back),Windows.Count-1);
			return true;
		}
	}
}

/*
 * Connects Small Basic programs to a running Vu process through Win32 window messages. Connect
 * looks for a process named vu, vud, vui or vuid, stores its main window handle in hwndvu and
 * sends a handshake. Read and Write then send requests to that window, passing the item name, or
 * "item=value", as a global atom whose identifier travels in lParam. Read and Write return 0 until
 * Connect has stored a handle, so Connect must be called first.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.SmallBasic.Library;

namespace VuSb.Vu
{
    [SmallBasicType]
    public static class Vu
    {
        // vu hwnd
        private static int hwndvu;
        
        // sendmessage to vu, win32
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern uint SendMessage(int hWnd, int Msg, uint wParam, uint lParam);

        // creates an atom and returns an unique identifier
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern short GlobalAddAtom(string atomName);

        // c version of the function is GetAtomName()
        // retrieves the null terminated string.
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int GlobalGetAtomNameW(short nAtom, out string buffer, int nSize);

        // destroy an atom created with GlobalAddAtom, not really needed.
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern short GlobalDeleteAtom(short atom);

        public static Primitive Connect()
        {
        	// Names are tried in order; the first name with a running process decides the result,
        	// and later names are not tried even if its handshake fails.
        	Process[] pp= Process.GetProcessesByName("vu");
        	if (pp.GetLength(0) > 0) {
        		hwndvu = (int)pp[0].MainWindowHandle;
        		// 1024 is WM_USER; the handshake succeeds only if the window answers wParam 1234
        		// with 4567.
        		if (SendMessage(hwndvu,1024,1234,0)==4567) {
        			return 0;
        		} else return -1;
        	}
        	
        	pp= Process.GetProcessesByName("vud");
        	if (pp.GetLength(0) > 0) {
        		hwndvu = (int)pp[0].MainWindowHandle;
        		if (SendMessage(hwndvu,1024,1234,0)==4567) {
        			return 0;
        		} else return -1;
        	}
        	
        	pp= Process.GetProcessesByName("vui");
        	if (pp.GetLength(0) > 0) {
        		hwndvu = (int)pp[0].MainWindowHandle;
        		if (SendMessage(hwndvu,1024,1234,0)==4567) {
        			return 0;
        		} else return -1;
        	}
        		
        	pp= Process.GetProcessesByName("vuid");
        	if (pp.GetLength(0) > 0) {
        		hwndvu = (int)pp[0].MainWindowHandle;
        		if (SendMessage(hwndvu,1024,1234,0)==4567) {
        			return 0;
        		} else return -1;
        	}
        	
        	return -1; // no instance of Vu is running
        }

        public static unsafe Primitive Read(Primitive item)
        {
            if (hwndvu == 0)
            {
                return 0;
            }
            // The atom carries the item name across processes; zero means it could not be created.
            short atom = GlobalAddAtom(item);
            if (atom == 0)
            {
                return 0;
            }
            uint reply = SendMessage(hwndvu, 1024, 0x100, (uint)atom);
            // Deleting here is possible because SendMessage blocks until the target has processed
            // the message and replied.
            GlobalDeleteAtom(atom);
            // Reinterprets the 32-bit reply bits as a float rather than converting the number, so
            // a reply of 0x3F800000 yields 1.0.
            float ret = *(float*)(&reply);
            return ret;
        }

        public static Primitive Write(Primitive item, Primitive value)
        {
            if (hwndvu == 0)
            {
                return 0;
            }
            short atom;
            // For item "x" and value 5 the atom text becomes "x=5".
            string s = item;
            s += "=";
            s += value.ToString();
            atom = GlobalAddAtom(s);
            if (atom == 0)
            {
                return 0;
            }
            int ret = (int)SendMessage(hwndvu, 1024, 0x200, (uint)atom);
            GlobalDeleteAtom(atom);
            return ret;
        }
    }
}

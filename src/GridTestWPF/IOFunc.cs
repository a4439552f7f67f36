/*
 * Static helpers that read text lines from a disk file or from a resource embedded in the running
 * assembly, and write one string to a file as UTF-8 without a BOM. Both readers drop empty lines
 * and can widen each line to full-width characters. They return null for a missing source, any
 * error, or input with no non-empty lines, and the writer swallows every error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using Microsoft.VisualBasic;
using System.Windows;

namespace GridTestWPF
{
    class IOFunc
    {
	/// <summary>
	/// A null result means the file is missing, unreadable or held only empty lines, and callers
	/// cannot tell these cases apart.
	/// </summary>
	public static string[] read_file(string file_name, Boolean zenkaku){
		try{
			if (!File.Exists(file_name)){
			return null;
			}
			List<string> data=new List<string>();
			// UTF-8で、BOM無し
			// StreamReader still detects and skips a BOM if one is present.
			Encoding enc = new UTF8Encoding(false);
			using (StreamReader sr = new StreamReader(file_name,enc)){
				string s;
				while( (s= sr.ReadLine()) != null){
					if(s!=""){
						if(zenkaku==true){
							// StrConv with VbStrConv.Wide turns half-width characters into
							// full-width ones, e.g. "abc1" becomes "ａｂｃ１".
							s=Strings.StrConv(s, VbStrConv.Wide, 0);
						}
						data.Add(s);
					}
				}
				sr.Close();
				if(data.Count==0){
					return null;
				}else{
					return data.ToArray();
				}
			}
		}catch{
			return null;
		}
         }


	public static string[] read_resource(string file_name, Boolean zenkaku){
		try{
			// The resource name is the file name prefixed with "GridTestWPF."; if no such resource
			// exists the stream is null, the StreamReader constructor throws and the catch returns
			// null.
			Assembly asm = Assembly.GetExecutingAssembly();
			List<string> data=new List<string>();
			// UTF-8で、BOM無し
			Encoding enc = new UTF8Encoding(false);
			// 自身のプロジェクトのリソースから辞書データを読み込む
			using (StreamReader sr = new StreamReader(asm.GetManifestResourceStream("GridTestWPF." + file_name),enc)){
				string s;
				while( (s= sr.ReadLine()) != null){
					if(s!=""){
						if(zenkaku==true){
							s=Strings.StrConv(s, VbStrConv.Wide, 0);
						}
						data.Add(s);
					}
				}
				sr.Close();
			}
			if(data.Count==0){
				return null;
			}else{
				return data.ToArray();
			}
		}catch{
			return null;
		}
         }


	/*output method*/
	public static void write_file(string file_name, string data, Boolean mode){
		// A null or empty name silently writes nothing.
		if (file_name==null || file_name==""){
		//not output
		}else{
			try{
				// UTF-8で、BOM無し
				Encoding enc = new UTF8Encoding(false);
				// mode true appends to an existing file and false overwrites it; WriteLine puts a
				// line break after data.
				using (StreamWriter sw = new StreamWriter(file_name,mode,enc)){
					sw.WriteLine(data);
					sw.Close();
				}
			}catch{
	
			}
		}
	}

    }
}

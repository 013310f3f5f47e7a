using System;
using System.IO;
using System.Collections;
using System.Xml;


namespace GsEditor
{
	public class Parser
	{
		private XmlDocument xd;
		private ArrayList al = new ArrayList();
		private ArrayList atype = new ArrayList();
		private bool caseSensitive;

		//Returns the type of the keyword matching the given word,
		//or an empty string when the word is not a keyword
		public string IsKeyWord(string word,string language)
		{
			string result = "";

			for(int i = 0;i < al.Count;i ++)
			{
				// The third argument is ignoreCase, so it is the negation of the file's
				// caseSensitive flag.
				if(string.Compare(word,al[i].ToString(),!caseSensitive) == 0)
				{
					result = atype[i].ToString().Trim();
					break;
				}
			}
			return result;
		}

		//This fuction is used to load the keywords
		//This keywords corresbound to a type
		public void loadkeywrd(string language)
		{
			string fileName = "";

			switch(language)
			{
				case "grads脚本":
					fileName = AppDomain.CurrentDomain.BaseDirectory + "grads.xml";
					break;
				case "fortran":
					fileName = AppDomain.CurrentDomain.BaseDirectory + "fortran.xml";
					break;
			}

			//Judge whether the file exist,if not write the default one.
			//The grads keywords are the only default, so a missing file of another language reads them.
			if(!File.Exists(fileName))
			{
				Utils ut = new Utils();
				ut.WriteGradsToDisk();
				fileName = AppDomain.CurrentDomain.BaseDirectory + "grads.xml";
			}
			StreamReader sr = new StreamReader(fileName);
			xd = new System.Xml.XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			xd.XmlResolver = null;
			xd.Load(sr);
			sr.Close();
			XmlElement root = xd.DocumentElement;
			XmlNodeList xnl = root.SelectNodes("/definition/word");
			// al and atype stay index-aligned: the word at position i has its type at position i.
			for(int i = 0;i < xnl.Count;i ++)
			{
				al.Add(xnl[i].Attributes["str"].Value);
				atype.Add(xnl[i].Attributes["type"].Value);
			}
			// Only the root's caseSensitive attribute is read; bool.Parse accepts "true" or
			// "false" in any case and throws on anything else or when the attribute is absent.
			caseSensitive = bool.Parse(root.Attributes["caseSensitive"].Value);
		}
	}
}

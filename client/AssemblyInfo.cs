using System.Reflection;

// What AboutForm shows of the program: its description and copyright.
[assembly: AssemblyDescription("SydeLio agent console")]
[assembly: AssemblyCopyright("Copyright © LorriVex")]

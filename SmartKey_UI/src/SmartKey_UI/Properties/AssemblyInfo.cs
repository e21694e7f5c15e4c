using System.Runtime.CompilerServices;

// The tests reach internal classes such as FolderInspector.
[assembly: InternalsVisibleTo("Tests")]

using System.Runtime.CompilerServices;

// The tests reach the PDA's internal startup settings.
[assembly: InternalsVisibleTo("Tests")]

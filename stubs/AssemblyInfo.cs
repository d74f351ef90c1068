// The host stand-in, the tests and the example that plays the host see this assembly's internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NordaRia.Tests")]
[assembly: InternalsVisibleTo("HostExample")]

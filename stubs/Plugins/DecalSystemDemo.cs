// Stand-in for the DecalSystemDemo plug-in: nothing of it is called; the namespace lets its using compile.
namespace DecalSystemDemo { }

// Stand-in for the core library's browser script: window.sfExport (export and print).

// Test code: runs the host with an ad ready, which only a test's own call may do.
ADManager.MakeReady();
Host.Program.Main();

#!/usr/bin/env python3
"""Stand-in for the recorder on its serial line (38400 baud, 8N1).

No recorder is on these machines. This serves one recorded run, taken from a data file in the
format the program's Data Save writes, on a pseudo-terminal linked at a serial port path, and
answers the commands the program sends (MainForm.cs: CommandA, DataReception, MemAllClr_Click):

  :A-HH-MM  9 bytes, ":A  " and the sampling time in ms as five ASCII digits
  :B        the summary line, 42 characters with the CR (36 with --short), then LF
  :C        13 header bytes (":C", the row count as 32-bit little-endian, zeros), one row of three
            little-endian 16-bit values (file value x 10) per data row, then 0xFF 0xFF
  :E        no reply; the memory is emptied, so :B gives all zeros and :C no rows

Usage: recorder.py [FILE] [--link PATH] [--short]
  FILE     the run to serve (default run.txt beside this script)
  --link   the path linked to the pty (default /dev/ttyUSB0; COM3 serves the program's manual
           mode with port 3 when started in the program's working directory)
  --short  answer :B with the 36-character line
Prints "serving FILE on PATH" when ready; SIGTERM or SIGINT removes the link and ends it.
The program's Mono needs libmodemlines.so (modemlines.c) in LD_PRELOAD to open a pty.
"""
import argparse
import os
import pty
import select
import signal
import struct
import sys
import termios
import time
import tty

BYTES_PER_SECOND = 3840  # 38400 baud, 10 bits a byte
CHUNK = 64


def read_run(path):
    """Returns the sampling time, the seven results and the rows (three values x 10) of a file."""
    with open(path, encoding="latin-1") as f:
        lines = [line.rstrip("\r\n") for line in f]
    count = int(lines[2])
    rows = []
    for line in lines[6:6 + count]:
        if not line:
            break
        rows.append([int(round(float(v) * 10)) for v in line.split(",")[1:4]])
    return int(lines[1]), lines[4].split(","), rows


def summary_line(results, row_count, short):
    """The :B line. Columns 0-11 hold the row count and a comma, the values are comma-separated:
    temperatures (results 1-3) as numbers, times (results 4-6) as tenths in three digits."""
    temps = [float(v) for v in results[1:4]]
    tenths = [int(round(float(v) * 10)) for v in results[4:7]]
    if short:
        line = "%11d,%3d,%3d,%3d," % ((row_count,) + tuple(int(round(t)) for t in temps))
    else:
        line = "%11d,%5.1f,%5.1f,%5.1f," % ((row_count,) + tuple(temps))
    line += "%03d,%03d,%03d\r\n" % tuple(tenths)
    return line.encode("ascii")


def hung_up(master):
    """True when the program has the line closed (no one has the pty's other end open)."""
    p = select.poll()
    p.register(master, 0)
    return bool(p.poll(0))


def drop_unread(slave_name):
    """Discards what the program left unread, as a closed serial port would lose it."""
    fd = os.open(slave_name, os.O_RDWR | os.O_NOCTTY)
    termios.tcflush(fd, termios.TCIFLUSH)
    os.close(fd)


def send(master, slave_name, data):
    """Writes at the line's speed. When the program closes the line (Abort), the rest is lost."""
    start = time.monotonic()
    for i in range(0, len(data), CHUNK):
        if hung_up(master):
            drop_unread(slave_name)
            return
        os.write(master, data[i:i + CHUNK])
        wait = start + (i + CHUNK) / BYTES_PER_SECOND - time.monotonic()
        if wait > 0:
            time.sleep(wait)


def serve(master, slave_name, samp, results, rows, short):
    buf = b""
    line_open = False
    poller = select.poll()
    poller.register(master, select.POLLIN)
    while True:
        events = poller.poll(100)
        if events and not events[0][1] & select.POLLIN:
            # The program has closed the port.
            if line_open:
                drop_unread(slave_name)
                line_open = False
            buf = b""
            time.sleep(0.05)
            continue
        line_open = True
        if not events:
            continue
        buf += os.read(master, 256)
        while b"\n" in buf:
            command, buf = buf.split(b"\n", 1)
            command = command.strip()
            if command.startswith(b":A"):
                send(master, slave_name, b":A  %05d" % samp)
            elif command == b":B":
                send(master, slave_name, summary_line(results, len(rows), short))
            elif command == b":C":
                body = b":C" + struct.pack("<I", len(rows)) + bytes(7)
                body += b"".join(struct.pack("<3H", *row) for row in rows)
                send(master, slave_name, body + b"\xff\xff")
            elif command == b":E":
                rows = []
                results = ["0"] * 7


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description="Stand-in for the recorder on a serial line.")
    parser.add_argument("file", nargs="?", default=os.path.join(here, "run.txt"),
                        help="the run to serve (default: run.txt beside this script)")
    parser.add_argument("--link", default="/dev/ttyUSB0",
                        help="path linked to the pty (default: /dev/ttyUSB0)")
    parser.add_argument("--short", action="store_true", help="answer :B with the 36-character line")
    args = parser.parse_args()

    samp, results, rows = read_run(args.file)
    master, slave = pty.openpty()
    tty.setraw(slave)
    slave_name = os.ttyname(slave)
    os.close(slave)
    if os.path.islink(args.link):
        os.remove(args.link)  # left by a stand-in that was killed
    os.symlink(slave_name, args.link)
    signal.signal(signal.SIGTERM, lambda signum, frame: sys.exit(0))
    signal.signal(signal.SIGINT, lambda signum, frame: sys.exit(0))
    try:
        print("serving %s on %s" % (args.file, args.link), flush=True)
        serve(master, slave_name, samp, results, rows, args.short)
    finally:
        os.remove(args.link)


if __name__ == "__main__":
    main()

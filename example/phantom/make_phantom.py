#!/usr/bin/env python3
"""Write a 12-slice synthetic CT calcium phantom as DICOM Part-10 files beside this script."""
import os
import struct

OUT = os.path.dirname(os.path.abspath(__file__))
N, SIZE = 12, 64
ROOT = "1.2.826.0.1.3680043.9999.1"
EXPLICIT, IMPLICIT = "1.2.840.10008.1.2.1", "1.2.840.10008.1.2"
CT_IMAGE = "1.2.840.10008.5.1.4.1.1.2"
# (slices, x0, x1, y0, y1, HU); ranges are inclusive-exclusive, 0-based
SPOTS = [((3, 4), 16, 20, 16, 20, 250), ((6,), 40, 46, 24, 30, 450),
         ((8,), 30, 34, 40, 42, 150), ((9,), 24, 25, 36, 38, 350)]


def hu_at(k, x, y):
    for slices, x0, x1, y0, y1, hu in SPOTS:
        if k in slices and x0 <= x < x1 and y0 <= y < y1:
            return hu
    return 0 if (x - 32) ** 2 + (y - 32) ** 2 <= 28 ** 2 else -1000


def element(tag, vr, value, explicit):
    if isinstance(value, str):
        value = value.encode("ascii")
        if len(value) % 2:
            value += b"\0" if vr == "UI" else b" "
    head = struct.pack("<HH", tag >> 16, tag & 0xFFFF)
    if not explicit:
        return head + struct.pack("<I", len(value)) + value
    if vr in ("OB", "OW", "SQ", "UN", "UT"):
        return head + vr.encode() + b"\0\0" + struct.pack("<I", len(value)) + value
    return head + vr.encode() + struct.pack("<H", len(value)) + value


def us(n):
    return struct.pack("<H", n)


def write_slice(k):
    sop = "%s.3.%d" % (ROOT, k + 1)
    syntax = EXPLICIT if k % 2 == 0 else IMPLICIT
    pixels = [hu_at(k, x, y) + 1024 for y in range(SIZE) for x in range(SIZE)]
    ds = {
        0x00080016: ("UI", CT_IMAGE), 0x00080018: ("UI", sop),
        0x00080020: ("DA", "20260101"), 0x00080030: ("TM", "120000"),
        0x00080060: ("CS", "CT"), 0x00080070: ("LO", "QuataTia"),
        0x00080080: ("LO", "QuataTia Lab"), 0x00081030: ("LO", "Calcium phantom"),
        0x0008103E: ("LO", "Synthetic CT 3mm"), 0x00100010: ("PN", "Phantom^Calcium"),
        0x00100020: ("LO", "PH0001"), 0x00100030: ("DA", "19600101"),
        0x00100040: ("CS", "O"), 0x00180050: ("DS", "3"), 0x00180088: ("DS", "3"),
        0x0020000D: ("UI", ROOT + ".1"), 0x0020000E: ("UI", ROOT + ".2"),
        0x00200013: ("IS", str(k + 1)), 0x00200032: ("DS", "0\\0\\%d" % (3 * k)),
        0x00200037: ("DS", "1\\0\\0\\0\\1\\0"), 0x00280002: ("US", us(1)),
        0x00280004: ("CS", "MONOCHROME2"), 0x00280010: ("US", us(SIZE)),
        0x00280011: ("US", us(SIZE)), 0x00280030: ("DS", "0.5\\0.5"),
        0x00280100: ("US", us(16)), 0x00280101: ("US", us(16)),
        0x00280102: ("US", us(15)), 0x00280103: ("US", us(1)),
        0x00281050: ("DS", "40"), 0x00281051: ("DS", "400"),
        0x00281052: ("DS", "-1024"), 0x00281053: ("DS", "1"),
        0x7FE00010: ("OW", struct.pack("<%dh" % len(pixels), *pixels)),
    }
    meta = b"".join([
        element(0x00020001, "OB", b"\0\1", True),
        element(0x00020002, "UI", CT_IMAGE, True),
        element(0x00020003, "UI", sop, True),
        element(0x00020010, "UI", syntax, True),
        element(0x00020012, "UI", "1.2.826.0.1.3680043.9999.0.1", True),
    ])
    body = b"".join(element(t, vr, v, syntax == EXPLICIT) for t, (vr, v) in sorted(ds.items()))
    with open(os.path.join(OUT, "slice_%02d.dcm" % k), "wb") as f:
        f.write(b"\0" * 128 + b"DICM")
        f.write(element(0x00020000, "UL", struct.pack("<I", len(meta)), True) + meta + body)


if __name__ == "__main__":
    for k in range(N):
        write_slice(k)
    print("wrote %d slices to %s" % (N, OUT))

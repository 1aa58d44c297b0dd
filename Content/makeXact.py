# Writes the silent placeholder XACT files monacoGP.xgs, monacoGP.xwb and monacoGP.xsb beside this script
# (the formats MonoGame 3.8.3 reads: ../../shared/xact-notes.md). Run: python3 Content/makeXact.py
import os, struct

here = os.path.dirname(os.path.abspath(__file__))
NONE = 0xFFFFFFFF
BANK = b'monacoGP'
CUES = ['skid', 'gravelv2'] + ['%02d' % i for i in range(1, 22)] + ['%02de' % i for i in range(1, 22)] + ['othrcar1', 'explode', 'signal']

# .xgs: categories Global and Default, no variables, no RPC or DSP
names = b'Global\0Default\0'
xgs = b'XGSF' + struct.pack('<HHH8sBHHHHHHH', 46, 42, 0, b'', 1, 2, 0, 0, 0, 0, 0, 0)
xgs += struct.pack('<IIIIIIIIIII', 77, NONE, NONE, NONE, NONE, NONE, 97, NONE, NONE, NONE, NONE)
xgs += struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0xFFFF, 0xB4, 0x02) + struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, 0xB4, 0x02)
assert len(xgs) == 97
xgs += names

# .xwb: one wave of 20 ms silence, mono 22050 Hz 16-bit PCM
wave = bytes(882)
xwb = b'WBND' + struct.pack('<ii', 46, 44) + struct.pack('<10i', 52, 96, 148, 24, 0, 0, 0, 0, 172, len(wave))
xwb += struct.pack('<ii64siiii8s', 0, 1, BANK, 24, 64, 4, 0, b'')
xwb += struct.pack('<IIiiii', (len(wave) // 2) << 4, 0x810AC444, 0, len(wave), 0, 0)
assert len(xwb) == 172
xwb += wave

# .xsb: every cue a simple cue on one trackless sound (category Default) playing wave 0 of bank 0
cueNames = b''.join(c.encode() + b'\0' for c in CUES)
soundAt, cuesAt = 202, 214
namesAt = cuesAt + 5 * len(CUES)
xsb = b'SDBK' + struct.pack('<HHH8sBHHHHBHHH', 46, 43, 0, b'', 1, len(CUES), 0, 0, len(CUES), 1, 1, len(cueNames), 0)
xsb += struct.pack('<10I', cuesAt, NONE, namesAt, NONE, NONE, NONE, 138, NONE, NONE, NONE) + struct.pack('<64s', BANK)
xsb += struct.pack('<64s', BANK)
xsb += struct.pack('<BHBhBHHB', 0, 1, 0xB4, 0, 0, 0, 0, 0)
assert len(xsb) == cuesAt
xsb += b''.join(struct.pack('<BI', 0x04, soundAt) for _ in CUES) + cueNames

for ext, data in (('xgs', xgs), ('xwb', xwb), ('xsb', xsb)):
    open(os.path.join(here, 'monacoGP.' + ext), 'wb').write(data)

# DRAM bank 0 constraints, USRP X310 120B
set_property PACKAGE_PIN AB12 [get_ports DramBank0Clk]
create_clock -period 5.000 [get_ports DramBank0Clk]
